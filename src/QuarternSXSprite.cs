// A sprite built from four mirrored quarters of one atlas picture.
public class QuarternSXSprite : SXSprite
{
}
