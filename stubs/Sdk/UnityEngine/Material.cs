// Stand-in for UnityEngine.Material: a named asset.
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
