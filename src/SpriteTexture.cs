using UnityEngine; 

[System.Serializable]
public class SpriteTexture : MonoBehaviour {

    public int uvAnimationTileX;
    public int uvAnimationTileY;
    public float framesPerSecond;
    public Texture sprite;

    public SpriteTexture()
    {
        this.uvAnimationTileX = 27;
        this.uvAnimationTileY = 1;
        this.framesPerSecond = 10f;
    }

    public virtual void Update()
    {
        // The frame index comes from time and wraps at the tile count. Example: 27x1 tiles at 10
        // fps, at t = 3.2 s, gives frame 32 % 27 = 5 and x offset 5/27. Both tile counts must be
        // positive.
        int num = (int)(Time.time * this.framesPerSecond);
        num = num % (this.uvAnimationTileX * this.uvAnimationTileY);
        Vector2 vector = new Vector2(1f / ((float)this.uvAnimationTileX), 1f / ((float)this.uvAnimationTileY));
        int num2 = num % this.uvAnimationTileX;
        int num3 = num / this.uvAnimationTileX;
        // Rows count down from the top, because UV y starts at the bottom.
        Vector2 vector2 = new Vector2(((float)num2) * vector.x, 1f - vector.y - (((float)num3) * vector.y));
        base.renderer.material.SetTextureOffset("_MainTex", vector2);
        base.renderer.material.SetTextureScale("_MainTex", vector);
    }


}
