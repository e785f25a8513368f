// Stand-in for Sunisoft.IrisSkin.SkinEngine, the skin engine of the third-party library IrisSkin2.dll,
// which is not available here. miniAlert only declares an unused field of this type (Form1.skinEngine),
// so an empty class is all it needs.
namespace Sunisoft.IrisSkin
{
    public class SkinEngine
    {
    }
}
