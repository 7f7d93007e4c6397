/*
 * Stand-in of InControl's manager behaviour: a singleton made on first use of Instance. Its setup
 * runs in Start, after the creator has set the fields: it keeps the object across scenes when
 * dontDestroyOnLoad is set, clears InputManager, adds the XInput device manager when enableXInput
 * is set (pads read through XInputDotNetPure.GamePad.GetState), and enables the platform device
 * manager, XboxOneInputDeviceManager. Every frame its Update ticks InputManager. Destroying the
 * instance clears InputManager. enableNativeInput is kept but has no native devices to read here.
 */
using UnityEngine;

namespace InControl
{
	public class InControlManager : MonoBehaviour
	{
		public bool dontDestroyOnLoad;
		public bool enableXInput;
		public bool enableNativeInput;

		static InControlManager instance;

		public static bool HasInstance
		{
			get { return instance != null; }
		}

		public static InControlManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject( "InControl" ).AddComponent<InControlManager>();
				}
				return instance;
			}
		}

		void Start()
		{
			if (dontDestroyOnLoad)
			{
				DontDestroyOnLoad( gameObject );
			}

			InputManager.Reset();

			if (enableXInput)
			{
				InputManager.AddDeviceManager<XInputDeviceManager>();
			}

			XboxOneInputDeviceManager.Enable();
		}

		void Update()
		{
			InputManager.Update();
		}

		void OnDestroy()
		{
			if (instance == this)
			{
				InputManager.Reset();
			}
		}
	}
}
