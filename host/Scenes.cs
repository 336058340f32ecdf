// The host's scene builders: the scenes are gone, so each builder creates in code only what its scene's scripts need.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>
	/// Maps each scene name to its builder; EngineHost.LoadLevel is given these names.
	/// </summary>
	public static void Register () {
		EngineHost.Register("mainmenu", MainMenu);
		EngineHost.Register("intro", Intro);
		EngineHost.Register("level01", Level);
		EngineHost.Register("gameover", GameOver);
	}

	/// <summary>
	/// Parents first, then sets transform.position, which is world space, so position is absolute
	/// whatever the parent; active false leaves the object inactive.
	/// </summary>
	static GameObject Obj (string name, Vector3 position, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.position = position;
		go.SetActive(active);
		return go;
	}

	static GameObject Obj (string name, GameObject parent = null, bool active = true) {
		// Without a position, the object sits at its parent's position, or at the origin when
		// there is no parent.
		return Obj(name, parent == null ? Vector3.zero : parent.transform.position, parent, active);
	}

	static RectTransform Rect (string name, Vector3 position, GameObject parent, bool active = true) {
		// Unlike Obj, parent cannot be null, as its transform is read directly.
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.parent = parent.transform;
		go.transform.position = position;
		go.SetActive(active);
		return (RectTransform)go.transform;
	}

	static Text Label (string name, string text, GameObject parent, bool active = true) {
		Text label = Obj(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Each label is named after its own text, e.g. "PLAY".
	/// </summary>
	static Text[] Labels (GameObject parent, params string[] texts) {
		Text[] labels = new Text[texts.Length];
		for (int i = 0; i < texts.Length; i++) {
			labels[i] = Label(texts[i], texts[i], parent);
		}
		return labels;
	}

	/// <summary>
	/// Trigger by default; pass false for a solid body.
	/// </summary>
	static Collider Body (GameObject go, float radius, bool trigger = true) {
		Collider c = go.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	static Rigidbody Physical (GameObject go, bool kinematic) {
		Rigidbody r = go.AddComponent<Rigidbody>();
		r.isKinematic = kinematic;
		return r;
	}

	/// <summary>
	/// The clip is named after the string, 1 long by default and not looping.
	/// </summary>
	static AudioSource Sound (GameObject go, string clip, float length = 1, bool loop = false) {
		AudioSource s = go.AddComponent<AudioSource>();
		s.clip = new AudioClip { name = clip, length = length };
		s.loop = loop;
		return s;
	}

	/// <summary>
	/// Takes pairs of name and length, so the count must be even; lengths are cast from boxed
	/// objects, so they must be float values such as 1f, as a boxed int or double fails the cast.
	/// </summary>
	static Animation Clips (GameObject go, params object[] namesAndLengths) {
		Animation a = go.AddComponent<Animation>();
		for (int i = 0; i < namesAndLengths.Length; i += 2) {
			a.AddClip(new AnimationClip { length = (float)namesAndLengths[i + 1] }, (string)namesAndLengths[i]);
		}
		return a;
	}

	static Material Mat (string name) {
		// A material with no shader, identified only by its name.
		return new Material((Shader)null) { name = name };
	}

	/// <summary>
	/// Only a main camera is active and tagged MainCamera; others start inactive and Untagged.
	/// </summary>
	static Camera Cam (string name, Vector3 position, bool main, GameObject parent = null) {
		GameObject go = Obj(name, position, parent, main);
		go.tag = main ? "MainCamera" : "Untagged";
		return go.AddComponent<Camera>();
	}

	/// <summary>
	/// Inactive timer object whose display Text sits on the same object.
	/// </summary>
	static CountdownTimer Timer (string name, GameObject parent) {
		GameObject go = Obj(name, parent, false);
		CountdownTimer timer = go.AddComponent<CountdownTimer>();
		timer.timerDisplay = go.AddComponent<Text>();
		return timer;
	}

	static void MainMenu () {
		Camera cam = Cam("Main Camera", new Vector3(0, 5, -20), true);
		cam.gameObject.AddComponent<VortexEffect>().shader = new Shader { name = "Vortex" };
		GameObject menu = Obj("Main Menu");
		menu.AddComponent<GlobalVars>();
		MainMenuController m = menu.AddComponent<MainMenuController>();
		Sound(menu, "Menu_Move");
		Sound(menu, "Menu_Select");
		m.vehicle = Obj("Hoverboard", new Vector3(0, 1, 0));
		m.vehicle.AddComponent<fly>();
		m.camera = cam.gameObject;
		m.vehicleRotationSpeed = new Vector3(0, 30, 0);
		m.cameraRotationSpeed = 10;
		m.menuFlashSpeed = 0.25f;
		m.menuTextFlashColour = Color.red;
		m.defaultMenuTextColour = Color.white;
		m.baseMenuOptionsGroup = Obj("Base Options", menu);
		// Five base options; the EVIL and APOCALYPSE difficulty labels start inactive under the
		// difficulty group.
		m.baseMenuOptions = Labels(m.baseMenuOptionsGroup, "PLAY", "LEADERBOARD", "ACHIEVEMENTS", "CREDITS", "QUIT");
		m.difficultyOptionsGroup = Obj("Difficulty Options", menu, false);
		m.difficultyOptions = Labels(m.difficultyOptionsGroup, "NORMAL", "HARD", "VERY HARD");
		m.extraDifficulty1 = Label("EVIL", "EVIL", m.difficultyOptionsGroup, false);
		m.extraDifficulty2 = Label("APOCALYPSE", "APOCALYPSE", m.difficultyOptionsGroup, false);
		m.achievementsOptionsGroup = Obj("Achievement Options", menu, false);
		m.achievementOptions = Labels(m.achievementsOptionsGroup, "BACK");
		m.menuArea = Obj("Menu Area", menu);
		m.notesScrollArea = Obj("Notes Scroll Area", menu);
		m.notesScrollBar = Obj("Notes Scroll Bar", menu);
		m.scrollRect = m.notesScrollArea.AddComponent<ScrollRect>();
		m.patchNotesRect = Rect("Patch Notes", Vector3.zero, m.notesScrollArea);
		m.creditsRect = Rect("Credits", Vector3.zero, m.notesScrollArea, false);
		// The scroll area shows patch notes; the credits start inactive.
		m.scrollRect.content = m.patchNotesRect;
		m.labelPos = Rect("Link Label", new Vector3(200, 300, 0), menu);
		m.textPos = Rect("Link Field", new Vector3(200, 260, 0), menu);
		m.achievementsBox = Obj("Achievements Box", menu, false);
		// Four medal sets, one per difficulty.
		m.normalAchievements = Medals("Normal", m.achievementsBox);
		m.hardAchievements = Medals("Hard", m.achievementsBox);
		m.veryHardAchievements = Medals("Very Hard", m.achievementsBox);
		m.evilAchievements = Medals("Evil", m.achievementsBox);
		m.achievementTotalText = Label("Achievement Total", "", m.achievementsBox);
		m.achievementTargetText = Label("Achievement Target", "", m.achievementsBox);
	}

	/// <summary>
	/// Ten inactive medals named difficulty, "Medal" and number, e.g. "Hard Medal 3".
	/// </summary>
	static GameObject[] Medals (string difficulty, GameObject parent) {
		GameObject[] medals = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			medals[i] = Obj(difficulty + " Medal " + (i + 1), parent, false);
			medals[i].AddComponent<MedalBehaviour>();
		}
		return medals;
	}

	static void Intro () {
		Camera cam = Cam("Main Camera", new Vector3(0, 2, -10), true);
		cam.gameObject.AddComponent<TwirlEffect>().shader = new Shader { name = "Twirl" };
		GameObject intro = Obj("Intro Manager");
		IntroManager im = intro.AddComponent<IntroManager>();
		Sound(intro, "Intro_Music", 120, true).playOnAwake = true;
		im.mainCamera = cam;
		im.dialogTextBox = Label("Dialog Text", "", intro);
		im.dialog = new string[] {
			"Long ago the dinosaurs lived in peace on their island...",
			"Until the gorillas came, riding machines that float over the ground.",
			"One by one the dinosaurs were driven off the cliffs.",
			"Only one young allosaurus was left to stand against them.",
			"He must gather coins, beat the horse and drive the gorilla away.",
			"Go now, and save the island!"
		};
		im.dialogTextWriteInterval = 0.05f;
		im.transitionInterval = 0.05f;
		// One cut scene object per dialog line, six here, each with an art child holding a
		// renderer.
		im.cutSceneObjects = new GameObject[im.dialog.Length];
		for (int i = 0; i < im.cutSceneObjects.Length; i++) {
			im.cutSceneObjects[i] = Obj("Cut Scene " + (i + 1), new Vector3(0, 0, 10), intro);
			Obj("Cut Scene " + (i + 1) + " Art", im.cutSceneObjects[i]).AddComponent<MeshRenderer>();
		}
		// The spinning dino belongs to the first cut scene; the three falling dinos to the third.
		im.cutScene1Dino = Obj("Spinning Dino", im.cutSceneObjects[0]);
		Clips(im.cutScene1Dino, "Allosaurus_Idle", 1f);
		im.deathDinos = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			im.deathDinos[i] = Obj("Falling Dino " + (i + 1), im.cutSceneObjects[2]);
			im.deathDinos[i].AddComponent<MeshRenderer>();
		}
	}

	static void GameOver () {
		Camera cam = Cam("Main Camera", new Vector3(0, 0, -10), true);
		cam.gameObject.AddComponent<SepiaToneEffect>().shader = new Shader { name = "Sepia" };
		GameObject go = Obj("Game Over");
		GameOverController g = go.AddComponent<GameOverController>();
		Sound(go, "GameOver_Music", 30);
		g.background = Obj("Background", go);
		g.background.AddComponent<SpriteRenderer>();
		g.camera = cam.gameObject;
		g.gameOverText = Label("Game Over Text", "GAME OVER", go);
		g.rotationSpeed = new Vector3(0, 0, 10);
		g.colourLerpSpeed = 1;
		g.lerpingTime = 1;
		g.lifeTime = 6;
		g.textLerpSpeed = 0.5f;
	}
}
