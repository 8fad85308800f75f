// Stand-in for the event data that the touch/Kinect layer (a device, not rebuilt here) sends
// with onBeginTouch and the other touch messages. Nothing of it is read by the game's scripts.
public class InteractionObject
{
}
