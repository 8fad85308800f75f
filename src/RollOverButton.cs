using UnityEngine;
/// <summary>
/// A button on a collider: a press runs doAction. A hidden button is inactive, so Unity sends it
/// no press.
/// </summary>
[System.Serializable]
public class RollOverButton : MonoBehaviour
{
    public virtual void showButton()
    {
        gameObject.active = true;
    }

    public virtual void hideButton()
    {
        gameObject.active = false;
    }

    public virtual void OnMouseDown()
    {
        doAction();
    }

    // what the button does; each kind of button overrides it
    public virtual void doAction()
    {
    }

    // lets a button that has just been used be used again
    public virtual void unuse()
    {
    }
}
