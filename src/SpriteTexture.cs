/*
 * Plays a sprite-sheet animation by setting the renderer material's main-texture offset and scale
 * each frame. It steps through uvAnimationTileX by uvAnimationTileY tiles at framesPerSecond and
 * wraps back to the first tile at the end.
 */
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
        int index = (int)(Time.time * this.framesPerSecond);
        index = index % (this.uvAnimationTileX * this.uvAnimationTileY);
        Vector2 size = new Vector2(1f / this.uvAnimationTileX, 1f / this.uvAnimationTileY);
        int uIndex = index % this.uvAnimationTileX;
        int vIndex = index / this.uvAnimationTileX;
        // V counts from the top. With 27x1 tiles at 10 fps, at 2.5 s the index is 25, which gives
        // offset (25/27, 0).
        Vector2 offset = new Vector2(uIndex * size.x, 1f - size.y - (vIndex * size.y));
        base.renderer.material.SetTextureOffset("_MainTex", offset);
        base.renderer.material.SetTextureScale("_MainTex", size);
    }


}
