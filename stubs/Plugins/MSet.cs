// Stand-in for the sky shader plug-in (namespace mset): data only, nothing is
// drawn. CityController sets these fields to choose the sky by level.
using UnityEngine;

namespace mset
{
    public class SkyManager : MonoBehaviour
    {
        public bool ShowSkybox = true;
    }

    public class Sky : MonoBehaviour
    {
        public Texture SkyboxCube;
        public Texture SpecularCube;
    }
}
