/*
 * Turns each left-button press into a ball at the BlockManager's gun location, aimed at the point
 * 20 units along the camera ray through the cursor. Each ball gets a collider and a rigidbody, and
 * each shot adds to the count that getTotalShots reports.
 */
using UnityEngine;
/// <summary>
/// Each click fires a ball from the BlockManager's gun toward the clicked point, and is counted.
/// </summary>
[System.Serializable]
public class PeaShooter : MonoBehaviour
{
    private int totalShots = 0;
    private float ballSpeed = 30;
    private float range = 20;

    public virtual int getTotalShots()
    {
        return totalShots;
    }

    public virtual void Update()
    {
        if( !Input.GetMouseButtonDown( 0 ) ) return;

        BlockManager blockManager = GameObject.Find( "_GameEngine" ).GetComponent( typeof(BlockManager) ) as BlockManager;
        Camera viewCamera = GameObject.Find( "_MainCamera" ).GetComponent( typeof(Camera) ) as Camera;
        Vector3 target = viewCamera.ScreenPointToRay( Input.mousePosition ).GetPoint( range );

        GameObject ball = new GameObject( "Ball" );
        // Scenes.Shoot finds the newest ball by this tag.
        ball.tag = "Ball";
        ball.transform.position = blockManager.gunLocation;
        ball.AddComponent( typeof(Collider) );
        Rigidbody ballBody = ball.AddComponent( typeof(Rigidbody) ) as Rigidbody;
        // Normalizing keeps the speed at 30 whatever the target's distance.
        ballBody.velocity = ( target - blockManager.gunLocation ).normalized * ballSpeed;
        totalShots++;
    }
}
