// Stand-in for the curved-world shader package: VacuumShaders.CurvedWorld.CurvedWorld_GlobalController.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    /// <summary>Holds the world's bend sizes and pushes them each frame as the shader globals of the same names.</summary>
    public class CurvedWorld_GlobalController : MonoBehaviour
    {
        public float _V_CW_X_Bend_Size_GLOBAL = 0;
        public float _V_CW_Y_Bend_Size_GLOBAL = 0;

        void Update()
        {
            Shader.SetGlobalFloat("_V_CW_X_Bend_Size_GLOBAL", _V_CW_X_Bend_Size_GLOBAL);
            Shader.SetGlobalFloat("_V_CW_Y_Bend_Size_GLOBAL", _V_CW_Y_Bend_Size_GLOBAL);
        }
    }
}
