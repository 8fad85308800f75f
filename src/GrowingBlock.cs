/*
 * A monster block that, each time a ball hits it, grows to 1.3 times its current scale over ten
 * seconds.
 */
using UnityEngine;
[System.Serializable]
public class GrowingBlock : MonsterBlock
{

    public override void OnCollisionEnter( Collision col ){
        Debug.Log( "OnCollisionEnter" );
        if( col.collider.gameObject.CompareTag( "Ball" ) )
           iTween.ScaleTo( gameObject, (gameObject.transform.localScale*1.3f), 10 );
    }


}
