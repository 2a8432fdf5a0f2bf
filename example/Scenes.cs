// Does Unity's part: builds the objects of the scenes Main, Menu and Game in code, as Unity would
// load them from its scene files, and registers them with the stand-in. Silent clips and plain
// materials stand in for the missing art.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Each name maps to the builder that creates that scene's objects, so the names must be
	/// registered before any scene is loaded by name, as Host.Start does before loading Main.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Main", BuildMain);
		Engine.RegisterScene("Menu", BuildMenu);
		Engine.RegisterScene("Game", BuildGame);
	}

	/// <summary>
	/// The parent is set first and the position is in world space, so the object lands at the given
	/// point whatever its parent's place; in BuildGame each Inside point therefore sits at its
	/// house's own position.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 position)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.position = position;
		return o;
	}

	/// <summary>
	/// Mono, 44100 samples a second, with the sample count truncated by the cast: 1 second gives
	/// 44100 samples, 120 seconds give 5292000.
	/// </summary>
	static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	static NavigatorAction Nav(NavigatorButton button, NavigatorCommand command, string param)
	{
		NavigatorAction action = new NavigatorAction();
		action.m_button = button;
		action.m_command = command;
		action.m_param = param;
		return action;
	}

	/// <summary>
	/// The actions keep the order given here, and that order is the index
	/// PageGame.EnableNavigatorAction takes.
	/// </summary>
	static T Page<T>(string name, Transform ui, params NavigatorAction[] actions) where T : UIPage
	{
		T page = Make(name, ui, Vector3.zero).AddComponent<T>();
		page.m_navigator.AddRange(actions);
		return page;
	}

	/// <summary>
	/// The UI and the loading camera come first: App, added last, initializes the managers in its
	/// Awake.
	/// </summary>
	static void BuildMain()
	{
		GameObject loadingCamera = Make("LoadingCamera", null, Vector3.zero);
		loadingCamera.AddComponent<Camera>();
		loadingCamera.AddComponent<AudioListener>();

		Transform ui = Make("UI", null, Vector3.zero).transform;
		ui.gameObject.AddComponent<UIManager>();
		GameObject fade = Make("Fade", ui, Vector3.zero);
		// Color.black has alpha 1, so the image is fully opaque until Fade first applies a level.
		fade.AddComponent<Fade>().m_image = fade.AddComponent<Image>();
		fade.GetComponent<Image>().color = Color.black;
		Page<UIPage>("PageLogo", ui, Nav(NavigatorButton.A, NavigatorCommand.GameCommand, "StartMain"));
		Page<UIPage>("PageMain", ui,
			Nav(NavigatorButton.A, NavigatorCommand.GameCommand, "StartGame"),
			Nav(NavigatorButton.X, NavigatorCommand.GameCommand, "OnVisitWebsite"),
			Nav(NavigatorButton.Y, NavigatorCommand.GameCommand, "StartIntro"),
			Nav(NavigatorButton.B, NavigatorCommand.QuitApp, ""));
		Page<PageLoading>("PageLoading", ui);
		// NavigatorButton has no Start, so [1], the Start button's quit, has no button to answer to.
		PageGame pageGame = Page<PageGame>("PageGame", ui,
			Nav(NavigatorButton.B, NavigatorCommand.GameCommand, "QuitGameSession"),
			Nav(NavigatorButton.None, NavigatorCommand.QuitApp, ""),
			Nav(NavigatorButton.X, NavigatorCommand.None, ""),
			Nav(NavigatorButton.A, NavigatorCommand.None, ""));
		// Hidden at first; PageGame.ShowText enables it, and only then does Host.Screen print it.
		pageGame.m_text = Make("Text", pageGame.transform, Vector3.zero).AddComponent<Text>();
		pageGame.m_text.enabled = false;

		GameObject app = Make("App", null, Vector3.zero);
		AudioManager audio = app.AddComponent<AudioManager>();
		app.AddComponent<AudioSource>();
		// One prototype for each SoundID below Count, each with a one-second clip named after its
		// SoundID.
		audio.m_soundProtos = new SoundProto[(int)SoundID.Count];
		for (int i = 0; i < audio.m_soundProtos.Length; i++)
		{
			audio.m_soundProtos[i] = new SoundProto();
			audio.m_soundProtos[i].m_clip = new AudioClip[] { Clip(((SoundID)i).ToString(), 1.0f) };
		}
		// Only the two door sounds get an instance limit here; the others keep SoundProto's
		// default.
		audio.m_soundProtos[(int)SoundID.DoorOpen].m_instancesCountMax = 4;
		audio.m_soundProtos[(int)SoundID.DoorClose].m_instancesCountMax = 4;
		audio.m_musicProtos = new MusicProto[(int)MusicID.Count];
		for (int i = 0; i < audio.m_musicProtos.Length; i++)
		{
			audio.m_musicProtos[i] = new MusicProto();
			audio.m_musicProtos[i].m_clip = Clip(((MusicID)i).ToString(), 120.0f);
		}
		app.AddComponent<Config>();
		app.AddComponent<FXManager>();
		app.AddComponent<CameraManager>();
		app.AddComponent<InputMenus>();
		app.AddComponent<InputTouch>();
		app.AddComponent<Game>();
		app.AddComponent<App>();
	}

	static void MainCamera()
	{
		// The MainCamera tag makes this the camera Camera.main returns, which
		// Characters.GetCharacterInFocus aims from.
		GameObject camera = Make("MainCamera", null, new Vector3(0, 1.7f, -10));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
	}

	static void BuildMenu()
	{
		MainCamera();
	}

	static RotatingCamera Rig(string name, Transform origin, float radius, float height, float speed)
	{
		RotatingCamera rig = Make(name, null, Vector3.zero).AddComponent<RotatingCamera>();
		rig.m_origin = origin;
		rig.m_radius = radius;
		rig.m_height = height;
		rig.m_speed = speed;
		return rig;
	}

	static LightingSetup Lighting(Color ambient, Color light, float fog)
	{
		LightingSetup lighting = new LightingSetup();
		lighting.m_ambientSkyColor = ambient;
		// Darker shades of the ambient colour for the equator and the ground; the day's (0.8, 0.8,
		// 0.7) gives a ground colour of (0.4, 0.4, 0.35).
		lighting.m_ambientEquatorColor = ambient * 0.8f;
		lighting.m_ambientGroundColor = ambient * 0.5f;
		lighting.m_directionalColor = light;
		lighting.m_fogColor = ambient;
		lighting.m_fogDensity = fog;
		return lighting;
	}

	/// <summary>
	/// Their order becomes the children's order, which Characters.Awake keeps as the character
	/// indices that Host.Screen lists.
	/// </summary>
	public static readonly string[] VillagerNames = { "M_Tom", "F_Ann", "M_Bob", "F_Eve", "M_Sam", "F_Joy", "M_Ned", "F_Liz" };

	/// <summary>
	/// Four houses round the village square, each with a meeting point on the way to it; eight
	/// villagers, two of them infected.
	/// </summary>
	static void BuildGame()
	{
		MainCamera();

		GameObject stages = Make("Stages", null, Vector3.zero);
		stages.AddComponent<Progression>();
		stages.AddComponent<GameEvening>();
		stages.AddComponent<GameNight>();
		stages.AddComponent<GameMorning>();

		Transform evening = Make("EveningMeetingPoint", null, Vector3.zero).transform;
		Transform meetingPoints = Make("HouseMeetingPoints", null, Vector3.zero).transform;
		Setup setup = Make("Setup", null, Vector3.zero).AddComponent<Setup>();
		setup.m_houses = new HouseSetup[4];
		for (int i = 0; i < setup.m_houses.Length; i++)
		{
			// The houses stand at 45, 135, 225 and 315 degrees, 9 from the center, with their path
			// points 6 out along the same direction; each meeting point is 30 degrees further
			// round, at 5.
			Vector3 dir = GFMath.GetDirFromAngle(45 + 90 * i);
			Transform house = Make("House" + i, setup.transform, dir * 9).transform;
			setup.m_houses[i] = new HouseSetup();
			setup.m_houses[i].m_insidePoint = Make("Inside", house, dir * 9).transform;
			setup.m_houses[i].m_pathPoint = Make("Path", house, dir * 6).transform;
			Make("MeetingPoint" + i, meetingPoints, GFMath.GetDirFromAngle(75 + 90 * i) * 5);
		}
		// Index 0 is the morning's lighting and index 1 the evening's and night's, as
		// Setup.SetLighting is called.
		setup.m_lightings = new LightingSetup[] {
			Lighting(new Color(0.8f, 0.8f, 0.7f), new Color(1, 0.95f, 0.8f), 0.005f),
			Lighting(new Color(0.1f, 0.1f, 0.25f), new Color(0.3f, 0.3f, 0.6f), 0.03f) };
		setup.m_light = Make("Sun", null, Vector3.zero).AddComponent<Light>();

		// Radius 0 makes the evening rig turn in place at eye height, a full turn in 36 seconds;
		// the night rig circles 16 back and 6 up, taking 72 seconds a turn.
		Rig("EveningCamera", evening, 0, 1.7f, 10);
		Rig("NightCamera", evening, 16, 6, 5);
		Rig("HouseMeetingCamera", null, 0, 1.7f, 20);

		Characters characters = Make("Characters", null, Vector3.zero).AddComponent<Characters>();
		// All villagers share Plain, and Sick is a copy with its own name, so the material name
		// Host.Screen prints shows which villagers are marked.
		Material plain = new Material(Shader.Find("Standard"));
		plain.name = "Plain";
		characters.m_sickMaterial = new Material(plain);
		characters.m_sickMaterial.name = "Sick";
		// With 8 villagers and a spacing of 1.5, the circle formation's radius is 8 * 1.5 / (2π),
		// about 1.91.
		characters.m_infectedCount = 2;
		characters.m_failAtShotPeopleCount = 3;
		characters.m_failAtLastPeopleCount = 2;
		foreach (string name in VillagerNames)
		{
			GameObject villager = Make(name, characters.transform, Vector3.zero);
			// Character must come after GFCharacterController and after the renderer gets its
			// material, since its Awake looks up the controller and keeps that material to restore
			// later.
			villager.AddComponent<CharacterController>();
			villager.AddComponent<Animator>();
			villager.AddComponent<MeshRenderer>().sharedMaterial = plain;
			villager.AddComponent<GFCharacterController>();
			villager.AddComponent<Character>();
		}
	}
}
