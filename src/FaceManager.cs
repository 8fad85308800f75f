/*
 * Lays out the UV rectangles of a 1024-pixel face atlas: left eyes, then right eyes, then mouths.
 * They are stored in that order in uvQuads, so with the defaults the indices are 0-15, 16-31 and
 * 32-39. Eyes sit in columns of up to eight rows. Left and right columns interleave one eyeWidth
 * apart. madeRects marks the layout as built.
 */
using UnityEngine;
[System.Serializable]
public class FaceManager : QuadManager
{
    public float eyeHeight = 128.0f;
    public float eyeWidth = 100.0f;
    public float mouthWidth = 200.0f;
    public float mouthHeight = 128.0f;
    public int leftEyes = 16;
    public int rightEyes = 16;
    public int mouths = 8;

	public override void Awake()
	{
		textureSize = 1024;
	}

    public override void Start()
    {
        base.Start();
    }

    public override void MakeUVRects()
    {
        // reset the array
        int totalQuads = leftEyes + rightEyes + mouths;
        uvQuads = new UVQuad[totalQuads];
        int ind = 0;

        // X setup
        int xval = 0;
        int yval = 0;
        Rect drawrect;

        // LEFT EYES
        xval = 0;
        yval = 0;
        int cou = 0;
        for( int a=0 ; a < leftEyes ; a++ ) {
            // At the ninth eye the column jumps two eye widths, leaving room for the other side's
            // column. With the defaults, left eyes use x 0 and 200 and right eyes use x 100 and
            // 300. There is only one jump, so counts above 16 would run past eight rows.
            if( a == 8 ) {
                xval = (int)(xval + (eyeWidth*2));
                cou = 0;
            }
            yval = (int)(cou*eyeHeight);
            drawrect = new Rect( xval , yval, eyeWidth, eyeHeight );

            uvQuads[ind] = new UVQuad();
            uvQuads[ind].updateQuadFromRect( drawrect, textureSize);
            ind++;	
            cou++;
        } // eyes

        // RIGHT EYES
        xval = (int)eyeWidth;
        yval = 0;
        cou = 0;
        for( int a=0 ; a < rightEyes ; a++ ) {
            if( a == 8 ) {
                xval = (int)(xval + (eyeWidth*2));
                cou = 0;
            }
            yval = (int)(cou*eyeHeight);
            drawrect = new Rect( xval , yval, eyeWidth, eyeHeight );

            uvQuads[ind] = new UVQuad();
            uvQuads[ind].updateQuadFromRect( drawrect, textureSize);
            ind++;	
            cou++;
        } // eyes

        // MOUTHS
        xval = 1024;
        yval = 0;
        cou = 0;
        for( int a=0 ; a < mouths ; a++ ) {
            yval = (int)(a*mouthHeight);

            // near right
            drawrect = new Rect( xval - mouthWidth , yval, mouthWidth, mouthHeight );

            uvQuads[ind] = new UVQuad();
            uvQuads[ind].updateQuadFromRect( drawrect, textureSize);
            ind++;	

        } // mouths
        madeRects = true;
    }


}
