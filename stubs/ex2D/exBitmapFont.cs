// Stand-in for ex2D's exBitmapFont asset: a font with no glyphs (nothing is drawn).
public class exBitmapFont : UnityEngine.Object
{
}
