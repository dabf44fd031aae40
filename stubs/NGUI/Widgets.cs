// Stand-in for NGUI's widgets: labels, sprites, textures, the atlas and the sprite animation.
// Nothing is drawn; each widget keeps the state the game sets on it.
using UnityEngine;

/// <summary>What every widget holds: colour and alpha, size and depth.</summary>
public class UIWidget : MonoBehaviour
{
    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;
    [SerializeField] int mDepth;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    /// <summary>Lays the text out again after a change of font or language; nothing is laid out here.</summary>
    public void UpdateText() { }
}

/// <summary>What sprites and textures share: the part of the image that is filled.</summary>
public class UIBasicSprite : UIWidget
{
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] string mSpriteName = "";
    UIAtlas mAtlas;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    /// <summary>Sizes the sprite to its image; the images are art that is not here, so the size stays.</summary>
    public void MakePixelPerfect() { }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public Texture mainTexture
    {
        get { return mTexture != null ? mTexture : mMat != null ? mMat.mainTexture : null; }
        set { mTexture = value; }
    }

    public Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }

    public Rect uvRect
    {
        get { return mRect; }
        set { mRect = value; }
    }
}

/// <summary>A sprite sheet; only its material is set by the game.</summary>
public class UIAtlas : MonoBehaviour
{
    Material mMaterial;

    public Material spriteMaterial
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }
}

/// <summary>Plays the sprites whose names start with namePrefix; the frames are art, so it keeps the prefix.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    [SerializeField] string mPrefix = "";

    public string namePrefix
    {
        get { return mPrefix; }
        set { mPrefix = value; }
    }
}
