/*
 * Mirrors the bend, rim, IBL and fog settings set in the inspector into global shader properties
 * and global shader keywords, and can tint the main camera's background with the fog colour. Each
 * float, colour and cubemap setting has an int ID from Shader.PropertyToID and a private *_current
 * cache. Update compares each public value with its cache and calls Shader.SetGlobal* only when
 * they differ. Boolean toggles switch paired ON/OFF keywords through Enable/Disable helpers, which
 * write both the flag and its cache. OnEnable loads the IDs before pushing every value
 * unconditionally, and Reset writes defaults to fields, caches and shaders together.
 */
using UnityEngine;

namespace VacuumShaders.Inception
{
	/// <summary>
	/// Global controller for Inception shaders
	/// </summary>
	[ExecuteInEditMode]
	[AddComponentMenu("VacuumShaders/Inception/Global Controller")]
	public class GlobalController : MonoBehaviour
	{
		// X axis
		public float _V_INC_X_Bend_Size_GLOBAL = 0;
		/// <summary>
		/// Int handle for the global property of the same name, filled by LoadIDs; it holds 0 until
		/// then.
		/// </summary>
		private int _V_INC_X_Bend_Size_GLOBAL_ID;
		/// <summary>
		/// Each *_current field caches the last value sent to the shaders. Float caches start at
		/// -1, colour caches at black and bool caches at the opposite of their public default, so
		/// they differ from the defaults and a first comparison in Update would push them.
		/// OnEnable's ForceShaderUpdate normally syncs them before that.
		/// </summary>
		private float _V_INC_X_Bend_Size_GLOBAL_current = -1;

		public float _V_INC_X_Bend_Bias_GLOBAL = 0;
		private int _V_INC_X_Bend_Bias_GLOBAL_ID;
		private float _V_INC_X_Bend_Bias_GLOBAL_current = -1;

		public float _V_INC_X_Bend_Offset_GLOBAL = 0;
		private int _V_INC_X_Bend_Offset_GLOBAL_ID;
		private float _V_INC_X_Bend_Offset_GLOBAL_current = -1;


		// Y axis
		public float _V_INC_Y_Bend_Size_GLOBAL = 0;
		private int _V_INC_Y_Bend_Size_GLOBAL_ID;
		private float _V_INC_Y_Bend_Size_GLOBAL_current = -1;

		public float _V_INC_Camera_Bend_Offset_GLOBAL = 0;
		private int _V_INC_Camera_Bend_Offset_GLOBAL_ID;
		private float _V_INC_Camera_Bend_Offset_GLOBAL_current = -1;


		// Vertex color
		public bool enableVertexColor = false;
		private bool enableVertexColor_current = true;


		// Rim
		public bool enableRim = false;
		private bool enableRim_current = true;

		public Color _V_INC_Rim_Color_GLOBAL = Color.white;
		private int _V_INC_Rim_Color_GLOBAL_ID;
		private Color _V_INC_Rim_Color_GLOBAL_current = Color.black;		

		public float _V_INC_Rim_Bias_GLOBAL = 0;
		private int _V_INC_Rim_Bias_GLOBAL_ID;
		private float _V_INC_Rim_Bias_GLOBAL_current = -1;



		// IBL
		public bool enableIBL = false;
		private bool enableIBL_current = true;

		public float _V_INC_IBL_Brightness_GLOBAL = 1;
		private int _V_INC_IBL_Brightness_GLOBAL_ID;
		private float _V_INC_IBL_Brightness_GLOBAL_current = -1;

		public Cubemap _V_INC_IBL_Cube_GLOBAL;
		/// <summary>
		/// Starts null, so an unassigned cubemap never differs from it in Update; only
		/// ForceShaderUpdate and Reset send a null texture.
		/// </summary>
		private Cubemap _V_INC_IBL_Cube_GLOBAL_current = null;
		private int _V_INC_IBL_Cube_GLOBAL_ID;




		// Fog
		public bool enableFog = false;
		private bool enableFog_current = true;

		public Color _V_INC_Fog_Color_GLOBAL = Color.white;		
		private int _V_INC_Fog_Color_GLOBAL_ID;
		private Color _V_INC_Fog_Color_GLOBAL_current = Color.black;

		public float _V_INC_Fog_Density_GLOBAL = 1;
		private int _V_INC_Fog_Density_GLOBAL_ID;
		private float _V_INC_Fog_Density_GLOBAL_current = -1;

		public float _V_INC_Fog_Start_GLOBAL = 0;
		private int _V_INC_Fog_Start_GLOBAL_ID;
		private float _V_INC_Fog_Start_GLOBAL_current = -1;

		public float _V_INC_Fog_End_GLOBAL = 100;
		private int _V_INC_Fog_End_GLOBAL_ID;
		private float _V_INC_Fog_End_GLOBAL_current = -1;

		public bool enableParticleDistanceFade = false;
		private bool enableParticleDistanceFade_current = true;

		public bool effectCameraBackground = false;
		/// <summary>
		/// Unlike the other bool caches, this starts equal to its public default. Together with
		/// cameraBackgroundColor, it records whether the camera's own background has been saved and
		/// must later be written back.
		/// </summary>
		private bool effectCameraBackground_current = false;
		/// <summary>
		/// Camera.main background captured when tinting starts and written back when tinting stops.
		/// </summary>
		private Color cameraBackgroundColor;


		/// <summary>
		/// LoadIDs must run first, because ForceShaderUpdate passes the ID fields to
		/// Shader.SetGlobal* and they hold 0 until loaded.
		/// </summary>
		void OnEnable()
		{
			LoadIDs();
			ForceShaderUpdate();
		}

		void Start()
		{
			// Reloads the same IDs; PropertyToID returns the same value for a given name, so
			// repeating it changes no ID.
			LoadIDs();
		}

		// Update is called once per frame
		void Update () 
		{			
			// X axis
			if(_V_INC_X_Bend_Size_GLOBAL_current != _V_INC_X_Bend_Size_GLOBAL)
			{
				// The cache is written before the push, so a value is sent once per change rather
				// than every frame. The comparison is exact float equality.
				_V_INC_X_Bend_Size_GLOBAL_current = _V_INC_X_Bend_Size_GLOBAL;
				Shader.SetGlobalFloat (_V_INC_X_Bend_Size_GLOBAL_ID, _V_INC_X_Bend_Size_GLOBAL);
			}

			if(_V_INC_X_Bend_Bias_GLOBAL_current != _V_INC_X_Bend_Bias_GLOBAL)
			{
				_V_INC_X_Bend_Bias_GLOBAL_current = _V_INC_X_Bend_Bias_GLOBAL;
				Shader.SetGlobalFloat (_V_INC_X_Bend_Bias_GLOBAL_ID, _V_INC_X_Bend_Bias_GLOBAL);
			}

			if(_V_INC_X_Bend_Offset_GLOBAL_current != _V_INC_X_Bend_Offset_GLOBAL)
			{
				_V_INC_X_Bend_Offset_GLOBAL_current = _V_INC_X_Bend_Offset_GLOBAL;
				Shader.SetGlobalFloat (_V_INC_X_Bend_Offset_GLOBAL_ID, _V_INC_X_Bend_Offset_GLOBAL);
			}


			// Y axis
			if(_V_INC_Y_Bend_Size_GLOBAL_current != _V_INC_Y_Bend_Size_GLOBAL)
			{
				_V_INC_Y_Bend_Size_GLOBAL_current = _V_INC_Y_Bend_Size_GLOBAL;
				Shader.SetGlobalFloat (_V_INC_Y_Bend_Size_GLOBAL_ID, _V_INC_Y_Bend_Size_GLOBAL);
			}

			if(_V_INC_Camera_Bend_Offset_GLOBAL_current != _V_INC_Camera_Bend_Offset_GLOBAL)
			{
				_V_INC_Camera_Bend_Offset_GLOBAL_current = _V_INC_Camera_Bend_Offset_GLOBAL;
				Shader.SetGlobalFloat (_V_INC_Camera_Bend_Offset_GLOBAL_ID, _V_INC_Camera_Bend_Offset_GLOBAL);
			}



			// Vertex color
			if(enableVertexColor_current != enableVertexColor)
			{
				// The Enable/Disable helpers write the cache themselves, so this branch runs only
				// on the frame the flag flips.
				if(enableVertexColor)
				{
					EnableVertexColor();
				}
				else
				{
					DisableVertexColor();
				}
			}


			// Rim
			if(enableRim_current != enableRim)
			{
				if(enableRim)
				{
					EnableRim();
				}
				else
				{
					DisableRim();
				}
			}

			// Rim values are pushed only while rim is on, and edits made while it is off stay out
			// of the cache. For example, if the bias goes from 0 to 0.5 while rim is off,
			// switching rim on runs EnableRim above and then sends 0.5 in this same frame.
			if(enableRim)
			{
				if(_V_INC_Rim_Color_GLOBAL_current != _V_INC_Rim_Color_GLOBAL)
				{
					_V_INC_Rim_Color_GLOBAL_current = _V_INC_Rim_Color_GLOBAL;
					Shader.SetGlobalColor (_V_INC_Rim_Color_GLOBAL_ID, _V_INC_Rim_Color_GLOBAL);
				}

				if(_V_INC_Rim_Bias_GLOBAL_current != _V_INC_Rim_Bias_GLOBAL)
				{
					_V_INC_Rim_Bias_GLOBAL_current = _V_INC_Rim_Bias_GLOBAL;
					Shader.SetGlobalFloat (_V_INC_Rim_Bias_GLOBAL_ID, _V_INC_Rim_Bias_GLOBAL);
				}
			}



			// IBL
			if(enableIBL_current != enableIBL)
			{
				if(enableIBL)
				{
					EnableIBL();
				}
				else
				{
					DisableBL();
				}
			}

			// Same gating as rim: brightness and cubemap follow the inspector only while IBL is
			// on.
			if(enableIBL)
			{
				if(_V_INC_IBL_Brightness_GLOBAL_current != _V_INC_IBL_Brightness_GLOBAL)
				{
					_V_INC_IBL_Brightness_GLOBAL_current = _V_INC_IBL_Brightness_GLOBAL;
					Shader.SetGlobalFloat (_V_INC_IBL_Brightness_GLOBAL_ID, _V_INC_IBL_Brightness_GLOBAL);
				}

				if(_V_INC_IBL_Cube_GLOBAL_current != _V_INC_IBL_Cube_GLOBAL)
				{
					_V_INC_IBL_Cube_GLOBAL_current = _V_INC_IBL_Cube_GLOBAL;
					Shader.SetGlobalTexture (_V_INC_IBL_Cube_GLOBAL_ID, _V_INC_IBL_Cube_GLOBAL);
				}
			}




			// Fog
			if(enableFog_current != enableFog)
			{
				if(enableFog)
				{
					EnableFog();
				}
				else
				{
					DisableFog();
				}
			}

			// Fog values, the particle fade toggle and the camera tint are handled only inside
			// this block. With fog off, a flipped enableParticleDistanceFade or
			// effectCameraBackground waits until fog is enabled again.
			if(enableFog)
			{
				if(_V_INC_Fog_Color_GLOBAL_current != _V_INC_Fog_Color_GLOBAL)
				{
					_V_INC_Fog_Color_GLOBAL_current = _V_INC_Fog_Color_GLOBAL;
					Shader.SetGlobalColor (_V_INC_Fog_Color_GLOBAL_ID, _V_INC_Fog_Color_GLOBAL);
				}

				if(_V_INC_Fog_Density_GLOBAL_current != _V_INC_Fog_Density_GLOBAL)
				{
					// The cache holds the clamped value, not the public one. With a density of
					// 1.5, the cache becomes 1, which never equals 1.5, so the clamped 1 is
					// re-sent every frame while fog is on.
					_V_INC_Fog_Density_GLOBAL_current = Mathf.Clamp01 (_V_INC_Fog_Density_GLOBAL);
					Shader.SetGlobalFloat (_V_INC_Fog_Density_GLOBAL_ID, _V_INC_Fog_Density_GLOBAL_current);
				}

				if(_V_INC_Fog_Start_GLOBAL_current != _V_INC_Fog_Start_GLOBAL)
				{
					_V_INC_Fog_Start_GLOBAL_current = _V_INC_Fog_Start_GLOBAL;
					Shader.SetGlobalFloat (_V_INC_Fog_Start_GLOBAL_ID, _V_INC_Fog_Start_GLOBAL);
				}

				if(_V_INC_Fog_End_GLOBAL_current != _V_INC_Fog_End_GLOBAL)
				{
					_V_INC_Fog_End_GLOBAL_current = _V_INC_Fog_End_GLOBAL;
					Shader.SetGlobalFloat (_V_INC_Fog_End_GLOBAL_ID, _V_INC_Fog_End_GLOBAL);
				}



				// Same toggle pattern as the other keywords, but nested under fog.
				if(enableParticleDistanceFade_current != enableParticleDistanceFade)
				{
					if(enableParticleDistanceFade)
					{
						EnableParticleDistanceFade();
					}
					else
					{
						DisableParticleDistanceFade();
					}
				}


				if(effectCameraBackground_current != effectCameraBackground)
				{
					// The cache is set before the camera check, so a toggle made while Camera.main
					// is null is consumed without saving or restoring a colour.
					effectCameraBackground_current = effectCameraBackground;

					if(effectCameraBackground && Camera.main != null)
					{
						// Saved before the per-frame tint below overwrites the background.
						cameraBackgroundColor = Camera.main.backgroundColor;
					}
					else
					if(Camera.main != null)
					{
						// Writes back the colour saved when tinting began. If none was saved,
						// cameraBackgroundColor still holds the default Color or an older capture.
						Camera.main.backgroundColor = cameraBackgroundColor;
					}
				}

				if(effectCameraBackground && Camera.main != null)	
				{
					// Re-applied every frame while active, so the background follows fog colour
					// edits and replaces any other value written to the camera's backgroundColor.
					Camera.main.backgroundColor = _V_INC_Fog_Color_GLOBAL;
				}
			}
		}


		/// <summary>
		/// Sets public fields, caches and global properties to the same values as the field
		/// initialisers in one step, so the next Update finds no differences. The Disable helpers
		/// switch vertex colour, rim, IBL and fog to their OFF keywords and also clear the public
		/// flags. The particle fade flag and its keyword are not touched here.
		/// </summary>
		public void Reset()
		{	
			// X axis
			_V_INC_X_Bend_Size_GLOBAL_current = _V_INC_X_Bend_Size_GLOBAL = 0;
			Shader.SetGlobalFloat (_V_INC_X_Bend_Size_GLOBAL_ID, 0);

			_V_INC_X_Bend_Bias_GLOBAL_current = _V_INC_X_Bend_Bias_GLOBAL = 0;
			Shader.SetGlobalFloat (_V_INC_X_Bend_Bias_GLOBAL_ID, 0);

			_V_INC_X_Bend_Offset_GLOBAL_current = _V_INC_X_Bend_Offset_GLOBAL = 0;
			Shader.SetGlobalFloat (_V_INC_X_Bend_Offset_GLOBAL_ID, 0);


			// Y axis
			_V_INC_Y_Bend_Size_GLOBAL_current = _V_INC_Y_Bend_Size_GLOBAL = 0;
			Shader.SetGlobalFloat (_V_INC_Y_Bend_Size_GLOBAL_ID, 0);

			_V_INC_Camera_Bend_Offset_GLOBAL_current = _V_INC_Camera_Bend_Offset_GLOBAL = 0;
			Shader.SetGlobalFloat (_V_INC_Camera_Bend_Offset_GLOBAL_ID, 0);



			// Vertex color
			DisableVertexColor();


			// Rim
			DisableRim();
			_V_INC_Rim_Color_GLOBAL_current = _V_INC_Rim_Color_GLOBAL = Color.white;
			Shader.SetGlobalColor (_V_INC_Rim_Color_GLOBAL_ID, Color.white);

			_V_INC_Rim_Bias_GLOBAL_current = _V_INC_Rim_Bias_GLOBAL = 0;
			Shader.SetGlobalFloat (_V_INC_Rim_Bias_GLOBAL_ID, 0);



			// IBL
			DisableBL();
			_V_INC_IBL_Brightness_GLOBAL_current = _V_INC_IBL_Brightness_GLOBAL = 1;
			Shader.SetGlobalFloat (_V_INC_IBL_Brightness_GLOBAL_ID, 1);

			_V_INC_IBL_Cube_GLOBAL_current = _V_INC_IBL_Cube_GLOBAL = null;
			Shader.SetGlobalTexture (_V_INC_IBL_Cube_GLOBAL_ID, null);


			// Fog
			DisableFog();
			_V_INC_Fog_Color_GLOBAL_current = _V_INC_Fog_Color_GLOBAL = Color.white;
			Shader.SetGlobalColor (_V_INC_Fog_Color_GLOBAL_ID, Color.white);

			_V_INC_Fog_Density_GLOBAL_current = _V_INC_Fog_Density_GLOBAL = 1;
			Shader.SetGlobalFloat (_V_INC_Fog_Density_GLOBAL_ID, 1);

			_V_INC_Fog_Start_GLOBAL_current = _V_INC_Fog_Start_GLOBAL = 0;
			Shader.SetGlobalFloat (_V_INC_Fog_Start_GLOBAL_ID, 0);

			_V_INC_Fog_End_GLOBAL_current = _V_INC_Fog_End_GLOBAL = 100;
			Shader.SetGlobalFloat (_V_INC_Fog_End_GLOBAL_ID, 100);

			// Only the public flag is cleared. effectCameraBackground_current and the saved colour
			// stay, and because fog is now off, the Update block that would restore the background
			// does not run until fog is enabled.
			effectCameraBackground = false;
		}

		/// <summary>
		/// Maps each property name to the int ID that Shader.SetGlobal* takes, so each string must
		/// match the shader's property name exactly. Keywords are not listed because the helpers
		/// set them by name.
		/// </summary>
		private void LoadIDs()
		{
			// X axis
			_V_INC_X_Bend_Size_GLOBAL_ID = Shader.PropertyToID ("_V_INC_X_Bend_Size_GLOBAL");	
			_V_INC_X_Bend_Bias_GLOBAL_ID = Shader.PropertyToID ("_V_INC_X_Bend_Bias_GLOBAL");
			_V_INC_X_Bend_Offset_GLOBAL_ID = Shader.PropertyToID ("_V_INC_X_Bend_Offset_GLOBAL");

			// Y axis
			_V_INC_Y_Bend_Size_GLOBAL_ID = Shader.PropertyToID ("_V_INC_Y_Bend_Size_GLOBAL");
			_V_INC_Camera_Bend_Offset_GLOBAL_ID = Shader.PropertyToID ("_V_INC_Camera_Bend_Offset_GLOBAL");

			// Rim
			_V_INC_Rim_Color_GLOBAL_ID = Shader.PropertyToID ("_V_INC_Rim_Color_GLOBAL");
			_V_INC_Rim_Bias_GLOBAL_ID = Shader.PropertyToID ("_V_INC_Rim_Bias_GLOBAL");

			// IBL
			_V_INC_IBL_Brightness_GLOBAL_ID = Shader.PropertyToID ("_V_INC_IBL_Brightness_GLOBAL");
			_V_INC_IBL_Cube_GLOBAL_ID = Shader.PropertyToID ("_V_INC_IBL_Cube_GLOBAL");

			// Fog
			_V_INC_Fog_Color_GLOBAL_ID = Shader.PropertyToID ("_V_INC_Fog_Color_GLOBAL");
			_V_INC_Fog_Density_GLOBAL_ID = Shader.PropertyToID ("_V_INC_Fog_Density_GLOBAL");
			_V_INC_Fog_Start_GLOBAL_ID = Shader.PropertyToID ("_V_INC_Fog_Start_GLOBAL");
			_V_INC_Fog_End_GLOBAL_ID = Shader.PropertyToID ("_V_INC_Fog_End_GLOBAL");		
		}
		
		/// <summary>
		/// Pushes every value and keyword without checking the caches, then leaves each cache equal
		/// to what was sent, so global shader state matches the component after enabling. Unlike
		/// Update, it sends rim, IBL and fog values even when their feature is off.
		/// </summary>
		private void ForceShaderUpdate()
		{			
			// X axis
			_V_INC_X_Bend_Size_GLOBAL_current = _V_INC_X_Bend_Size_GLOBAL;
			Shader.SetGlobalFloat (_V_INC_X_Bend_Size_GLOBAL_ID, _V_INC_X_Bend_Size_GLOBAL);

			_V_INC_X_Bend_Bias_GLOBAL_current = _V_INC_X_Bend_Bias_GLOBAL;
			Shader.SetGlobalFloat (_V_INC_X_Bend_Bias_GLOBAL_ID, _V_INC_X_Bend_Bias_GLOBAL);

			_V_INC_X_Bend_Offset_GLOBAL_current = _V_INC_X_Bend_Offset_GLOBAL;
			Shader.SetGlobalFloat (_V_INC_X_Bend_Offset_GLOBAL_ID, _V_INC_X_Bend_Offset_GLOBAL);

			// Y axis
			_V_INC_Y_Bend_Size_GLOBAL_current = _V_INC_Y_Bend_Size_GLOBAL;
			Shader.SetGlobalFloat (_V_INC_Y_Bend_Size_GLOBAL_ID, _V_INC_Y_Bend_Size_GLOBAL);

			_V_INC_Camera_Bend_Offset_GLOBAL_current = _V_INC_Camera_Bend_Offset_GLOBAL;
			Shader.SetGlobalFloat (_V_INC_Camera_Bend_Offset_GLOBAL_ID, _V_INC_Camera_Bend_Offset_GLOBAL);
			


			// Vertex color			
			if(enableVertexColor)
			{
				EnableVertexColor();
			}
			else
			{
				DisableVertexColor();
			}



			// Rim			
			if(enableRim)
			{
				EnableRim();
			}
			else
			{
				DisableRim();
			}

			_V_INC_Rim_Color_GLOBAL_current = _V_INC_Rim_Color_GLOBAL;
			Shader.SetGlobalColor (_V_INC_Rim_Color_GLOBAL_ID, _V_INC_Rim_Color_GLOBAL);

			_V_INC_Rim_Bias_GLOBAL_current = _V_INC_Rim_Bias_GLOBAL;
			Shader.SetGlobalFloat (_V_INC_Rim_Bias_GLOBAL_ID, _V_INC_Rim_Bias_GLOBAL);



			// IBL
			if(enableIBL)
			{
				EnableIBL();
			}
			else
			{
				DisableBL();
			}

			_V_INC_IBL_Brightness_GLOBAL_current = _V_INC_IBL_Brightness_GLOBAL;
			Shader.SetGlobalFloat (_V_INC_IBL_Brightness_GLOBAL_ID, _V_INC_IBL_Brightness_GLOBAL);

			_V_INC_IBL_Cube_GLOBAL_current = _V_INC_IBL_Cube_GLOBAL;
			Shader.SetGlobalTexture (_V_INC_IBL_Cube_GLOBAL_ID, _V_INC_IBL_Cube_GLOBAL);


			// Fog
			if(enableFog)
			{
				EnableFog();
			}
			else
			{
				DisableFog();
			}

			_V_INC_Fog_Color_GLOBAL_current = _V_INC_Fog_Color_GLOBAL;
			Shader.SetGlobalColor (_V_INC_Fog_Color_GLOBAL_ID, _V_INC_Fog_Color_GLOBAL);
			
			// Same clamping as in Update: a density of 2 sends 1 and caches 1.
			_V_INC_Fog_Density_GLOBAL_current = Mathf.Clamp01 (_V_INC_Fog_Density_GLOBAL);
			Shader.SetGlobalFloat (_V_INC_Fog_Density_GLOBAL_ID, _V_INC_Fog_Density_GLOBAL_current);

			_V_INC_Fog_Start_GLOBAL_current = _V_INC_Fog_Start_GLOBAL;
			Shader.SetGlobalFloat (_V_INC_Fog_Start_GLOBAL_ID, _V_INC_Fog_Start_GLOBAL);
			
			_V_INC_Fog_End_GLOBAL_current = _V_INC_Fog_End_GLOBAL;
			Shader.SetGlobalFloat (_V_INC_Fog_End_GLOBAL_ID, _V_INC_Fog_End_GLOBAL);
			

			// Applied here regardless of enableFog, whereas Update only changes this keyword
			// inside the fog block.
			if(enableParticleDistanceFade)
			{
				EnableParticleDistanceFade();
			}
			else
			{
				DisableParticleDistanceFade();
			}



			// The camera's own colour is captured before the first tint, and the cache is set so
			// that Update does not capture the tinted colour as the original.
			if(enableFog && effectCameraBackground && Camera.main != null)
			{
				if(!effectCameraBackground_current)
				{
					effectCameraBackground_current = true;
					cameraBackgroundColor = Camera.main.backgroundColor;
				}
				Camera.main.backgroundColor = _V_INC_Fog_Color_GLOBAL;
			}
		}


		/// <summary>
		/// Writes the flag and cache together so Update sees no difference afterwards. Disabling
		/// the opposite keyword first leaves only the ON keyword of the pair enabled globally.
		/// </summary>
		private void EnableVertexColor()
		{
			enableVertexColor_current = enableVertexColor = true;
			Shader.DisableKeyword("V_INC_GLOBAL_VERTEX_COLOR_OFF");
			Shader.EnableKeyword("V_INC_GLOBAL_VERTEX_COLOR_ON");
		}

		/// <summary>
		/// Mirror of EnableVertexColor: it clears the flag and leaves only the OFF keyword enabled.
		/// </summary>
		private void DisableVertexColor()
		{
			enableVertexColor_current = enableVertexColor = false;
			Shader.DisableKeyword("V_INC_GLOBAL_VERTEX_COLOR_ON");
			Shader.EnableKeyword("V_INC_GLOBAL_VERTEX_COLOR_OFF");
		}


		/// <summary>
		/// Called from Update on a flip, from ForceShaderUpdate on enable, and never from Reset,
		/// which only disables.
		/// </summary>
		private void EnableRim()
		{
			enableRim_current = enableRim = true;
			Shader.DisableKeyword("V_INC_GLOBAL_RIM_OFF");
			Shader.EnableKeyword("V_INC_GLOBAL_RIM_ON");
		}

		private void DisableRim()
		{
			enableRim_current = enableRim = false;
			Shader.DisableKeyword("V_INC_GLOBAL_RIM_ON");
			Shader.EnableKeyword("V_INC_GLOBAL_RIM_OFF");
		}



		private void EnableIBL()
		{
			enableIBL_current = enableIBL = true;
			Shader.DisableKeyword("V_INC_GLOBAL_IBL_OFF");
			Shader.EnableKeyword("V_INC_GLOBAL_IBL_ON");
		}

		/// <summary>
		/// Counterpart of EnableIBL; it clears enableIBL and its cache and switches the pair to
		/// V_INC_GLOBAL_IBL_OFF.
		/// </summary>
		private void DisableBL()
		{
			enableIBL_current = enableIBL = false;
			Shader.DisableKeyword("V_INC_GLOBAL_IBL_ON");
			Shader.EnableKeyword("V_INC_GLOBAL_IBL_OFF");
		}




		/// <summary>
		/// Turning fog on also lets Update resume handling fog values, the particle fade toggle and
		/// the camera tint.
		/// </summary>
		private void EnableFog()
		{
			enableFog_current = enableFog = true;
			Shader.DisableKeyword("V_INC_GLOBAL_FOG_OFF");
			Shader.EnableKeyword("V_INC_GLOBAL_FOG_ON");
		}

		private void DisableFog()
		{
			enableFog_current = enableFog = false;
			Shader.DisableKeyword("V_INC_GLOBAL_FOG_ON");
			Shader.EnableKeyword("V_INC_GLOBAL_FOG_OFF");
		}



		/// <summary>
		/// Reached from Update only while fog is on, and from ForceShaderUpdate whatever the fog
		/// setting.
		/// </summary>
		private void EnableParticleDistanceFade()
		{
			enableParticleDistanceFade_current = enableParticleDistanceFade = true;
			Shader.DisableKeyword("V_INC_GLOBAL_DISTANCE_FADE_OFF");
			Shader.EnableKeyword("V_INC_GLOBAL_DISTANCE_FADE_ON");
		}

		/// <summary>
		/// Mirror of EnableParticleDistanceFade. Reset does not call it, so the fade keyword keeps
		/// its last state after a reset.
		/// </summary>
		private void DisableParticleDistanceFade()
		{
			enableParticleDistanceFade_current = enableParticleDistanceFade = false;
			Shader.DisableKeyword("V_INC_GLOBAL_DISTANCE_FADE_ON");
			Shader.EnableKeyword("V_INC_GLOBAL_DISTANCE_FADE_OFF");
		}
	}
}
