// A colour as four floats (r, g, b, a), as MiniItween.ColorTo takes it.
public struct V4
{
    public float x, y, z, w;

    public V4(float x, float y, float z, float w)
    {
        this.x = x; this.y = y; this.z = z; this.w = w;
    }
}
