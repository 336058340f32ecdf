// The level's builder: the player, the HUD and each event's objects, laid out so every job can be reached.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>
	/// Shared between the Build methods of one Level call: each is set by an earlier builder and
	/// read by later ones, so the order of calls in Level matters.
	/// </summary>
	static GameObject player;
	static GameObject hud;
	static Death death;
	static MusicManager music;
	static QuestManager quests;
	static CameraManager cameras;
	static textManager dialog;

	/// <summary>
	/// Builds in dependency order: the player before everything that links to it, the HUD before
	/// anything holding quests or dialog, the store before BuildCoins, which finds Coin Text by
	/// name, and BuildDeath before the magnet and race, which take death; BuildEnd comes last
	/// because it reads the Apocalypse Event that BuildDeath creates.
	/// </summary>
	static void Level () {
		music = Obj("Music").AddComponent<MusicManager>();
		// Main_Theme is the only track that loops and the only one set to play on awake.
		Sound(music.gameObject, "Main_Theme", 120, true).playOnAwake = true;
		Sound(music.gameObject, "Victory_Music", 60);
		Sound(music.gameObject, "Magnet_Music", 60);
		Sound(music.gameObject, "Race_Music", 60);
		Sound(music.gameObject, "Whale_Music", 90);
		Sound(music.gameObject, "Boss_Music", 120);

		BuildPlayer();
		BuildCameras();
		BuildHud();
		GameObject coin = BuildTemplates();
		BuildDeath();
		BuildInventoryAndStore();
		BuildCoins();
		BuildEvents(coin);
		BuildCreatures(coin);
		BuildEnd();
	}

	static void BuildPlayer () {
		// Height 1 is the ground line most objects in the level share; the tag and the name Player
		// are both used for lookups, the name by Commands.
		player = Obj("Player", new Vector3(0, 1, 0));
		player.tag = "Player";
		// A solid radius-1 body; Commands.Go sweeps a sphere of this radius and ignores the
		// player's own collider.
		Body(player, 1, false);
		// The attack clip's 0.5 length bounds how long Commands.Attack keeps the hit box enabled.
		Clips(player, "Allosaurus_Idle", 1f, "Allosaurus_Attack02", 0.5f);
		player.AddComponent<PlayerController>();
		Sound(player, "Footstep");
		Sound(player, "Attack");
		Sound(player, "Helmet_On");
		Sound(player, "Helmet_Hit");
		PlayerStats stats = player.AddComponent<PlayerStats>();
		stats.hitCooldownTime = 3;
		stats.flashRate = 0.1f;
		stats.playerRenderer = Obj("Player Body", player).AddComponent<SkinnedMeshRenderer>();
		stats.helmetParent = Obj("Head", new Vector3(0, 3, 0), player);
		// The helmet starts inactive under Head, with a kinematic Rigidbody.
		stats.physicalHelmet = Obj("Helmet", new Vector3(0, 3.5f, 0), stats.helmetParent, false);
		stats.physicalHelmet.AddComponent<MeshRenderer>();
		Physical(stats.physicalHelmet, true);
		// A radius-3 trigger that starts disabled; Commands.Attack finds it by this exact name and
		// enables it only during the attack clip.
		GameObject hitBox = Obj("PlayerAttackHitBox", player);
		hitBox.tag = "PlayerAttackHitBox";
		Body(hitBox, 3).enabled = false;
	}

	static void BuildCameras () {
		// Only the main camera is active and tagged MainCamera; Cam leaves the four others
		// inactive and Untagged for CameraManager to switch between.
		Camera main = Cam("Main Camera", new Vector3(0, 6, -12), true);
		main.transform.LookAt(new Vector3(0, 1, 0));
		main.gameObject.AddComponent<TouchToMouse>();
		cameras = Obj("CameraManager").AddComponent<CameraManager>();
		cameras.mainCamera = main.gameObject;
		cameras.shopCamera = Cam("Store Camera", new Vector3(0, 3, -35), false).gameObject;
		cameras.explosionCamera = Cam("Explosion Camera", new Vector3(150, 40, 300), false).gameObject;
		cameras.ridingCamera = Cam("Riding Camera", new Vector3(0, 5, 90), false).gameObject;
		cameras.victoryCamera = Cam("Victory Camera", new Vector3(0, 3, -125), false).gameObject;
		// Rain starts inactive with no parent and keeps its angles through lockAngles.
		cameras.rain = Obj("Rain", new Vector3(0, 10, 0), null, false);
		cameras.rain.AddComponent<lockAngles>();
	}

	static void BuildHud () {
		hud = Obj("HUD");
		Label("Lives Text", "", hud).gameObject.AddComponent<livesManager>();
		// The dialog and quest boxes start inactive; their components go into static fields
		// because Speech, BuildDeath, BuildEvents and later builders link to them.
		dialog = Obj("Dialog Box", hud, false).AddComponent<textManager>();
		Label("Dialog Text", "", dialog.gameObject);
		quests = Obj("Quest Box", hud, false).AddComponent<QuestManager>();
		// Ten goal images under the quest box, each with a texture named goal.
		quests.goalImages = new RawImage[10];
		for (int i = 0; i < 10; i++) {
			quests.goalImages[i] = Obj("Goal " + (i + 1), quests.gameObject).AddComponent<RawImage>();
			quests.goalImages[i].texture = new Texture2D { name = "goal" };
		}
		quests.rankingText = Label("Ranking Text", "", quests.gameObject);
		// BuildCreatures looks Debug Text up by name, so it has to exist before then.
		Label("Debug Text", "", hud).gameObject.AddComponent<DebugText>();
		PauseMenu pause = Obj("Pause Controller").AddComponent<PauseMenu>();
		// The pause menu starts inactive, holding one label with fixed text.
		pause.pauseMenu = Obj("Pause Menu", hud, false);
		Label("Pause Text", "PAUSED - click to resume", pause.pauseMenu);
	}

	/// <summary>
	/// Inactive coin template without a parent; Level passes it to BuildEvents and BuildCreatures,
	/// where enemies and the bush get it as the coin they spawn.
	/// </summary>
	static GameObject BuildTemplates () {
		GameObject coin = Obj("Coin", null, false);
		CollectCoin collect = coin.AddComponent<CollectCoin>();
		collect.coinColour = Color.yellow;
		coin.AddComponent<MeshRenderer>();
		Physical(coin, false);
		Body(coin, 1);
		return coin;
	}

	/// <summary>
	/// Each call makes a new inactive rock with its own inactive explosion, so the magnet event and
	/// the boss each get a separate pair.
	/// </summary>
	static GameObject LavaRock () {
		GameObject rock = Obj("Lava Rock", null, false);
		GameObject explosion = Obj("Rock Explosion", null, false);
		explosion.AddComponent<Detonator>();
		rock.AddComponent<LavaRockCollision>().explosionPrefab = explosion;
		rock.AddComponent<MeshRenderer>();
		Physical(rock, false);
		Body(rock, 1);
		return rock;
	}

	static void BuildDeath () {
		GameObject go = Obj("DeathController");
		death = go.AddComponent<Death>();
		death.player = player;
		// Starts inactive at the player's starting position and carries only the death clip.
		death.deathCharacter = Obj("Dead Player", player.transform.position, null, false);
		Clips(death.deathCharacter, "Allosaurus_Die", 2f);
		death.musicManager = music;
		death.questManager = quests;
		death.pitchDescendRate = 0.1f;
		death.pitchDescendInterval = 0.2f;
		death.pitchAscendRate = 0.1f;
		death.pitchAscendInterval = 0.2f;
		death.minPitchValue = 0.5f;
		death.hardcoreText = Label("Hardcore Text", "", quests.gameObject);

		CheckpointManager checkpoints = Obj("Checkpoints").AddComponent<CheckpointManager>();
		Sound(checkpoints.gameObject, "Checkpoint");
		// Default spawn matches the player's start, (0,1,0).
		checkpoints.defaultSpawnPoint = Obj("Default Spawn", new Vector3(0, 1, 0));
		checkpoints.checkpoints = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// Checkpoints on the ground line at x 20 and 40, e.g. i=1 gives (40,1,0); each holds a
			// radius-1.5 trigger and an inactive indicator at the same spot.
			GameObject checkpoint = Obj("Checkpoint " + (i + 1), new Vector3(20 * (i + 1), 1, 0), checkpoints.gameObject);
			GameObject trigger = Obj("C_Trigger", checkpoint);
			Body(trigger, 1.5f);
			CheckpointTrigger ct = trigger.AddComponent<CheckpointTrigger>();
			ct.checkpointManager = checkpoints;
			ct.checkpointInidcator = Obj("C_Indicator", checkpoint, false);
			checkpoints.checkpoints[i] = checkpoint;
		}
		death.checkpointManager = checkpoints;

		LevelStartup startup = Obj("Level Startup").AddComponent<LevelStartup>();
		// Four skies in difficulty order: normal, hard, very hard, evil.
		startup.skyboxes = new Material[] { Mat("Normal Sky"), Mat("Hard Sky"), Mat("Very Hard Sky"), Mat("Evil Sky") };
		startup.light = Obj("Sun").AddComponent<Light>();
		startup.killCountReqText = Label("Kill Quest Text", "", quests.gameObject);
		// Created inactive here and completed in BuildEnd, which reaches it through this
		// LevelStartup component.
		startup.apocalypseEvent = Obj("Apocalypse Event", new Vector3(300, 1, 0), null, false).AddComponent<ApocalypseEvent>();
	}

	static void BuildInventoryAndStore () {
		GameObject canvas = Obj("Display Canvas", hud);
		InventoryManager inventory = canvas.AddComponent<InventoryManager>();
		Sound(canvas, "Cursor");
		// This trigger shares the HUD dialog box made in BuildHud.
		canvas.AddComponent<DialogTrigger>().dialogBox = dialog.gameObject;
		inventory.InventoryDisplayContainer = Obj("Inventory", canvas, false);
		for (int i = 0; i < 8; i++) {
			// Eight slots in a 4 by 2 grid 50 apart: i % 4 picks the column and i / 4 the row, so
			// slot 6 (i=5) sits at (50,50,0).
			GameObject slot = Obj("Slot " + (i + 1), new Vector3(i % 4 * 50, 100 - i / 4 * 50, 0), inventory.InventoryDisplayContainer);
			slot.AddComponent<Item>();
			slot.AddComponent<RawImage>();
			Label("Slot " + (i + 1) + " Text", "", slot);
			// Written by index without allocating, so InventoryManager's own array must have room
			// for eight.
			inventory.ItemSlots[i] = slot;
		}
		inventory.SelectionBox = Obj("Selection Box", inventory.InventoryDisplayContainer);

		GameObject store = Obj("Store Menu", hud, false);
		inventory.StoreMenu = store;
		StoreMenu menu = store.AddComponent<StoreMenu>();
		Sound(store, "Store_Move");
		Sound(store, "Store_Purchase");
		Sound(store, "Store_Refuse");
		// Six store slots in this order; the last holds Item.ItemID.Empty.
		Item.ItemID[] stock = { Item.ItemID.Dynamite, Item.ItemID.Helmet, Item.ItemID.Key, Item.ItemID.Board, Item.ItemID.Radio, Item.ItemID.Empty };
		menu.slots = new GameObject[stock.Length];
		for (int i = 0; i < stock.Length; i++) {
			GameObject slot = Obj("Store Slot " + (i + 1), store);
			slot.AddComponent<Item>().item = stock[i];
			slot.AddComponent<RawImage>();
			Label("Store Slot " + (i + 1) + " Name", "", slot);
			Label("Store Slot " + (i + 1) + " Cost", "", slot);
			menu.slots[i] = slot;
		}
		menu.storeDialog = Label("Store Dialog", "", store).gameObject;
		// Coin Text hangs directly under the HUD; BuildCoins finds it by this name and adds
		// CoinsManager to it.
		menu.coinsGameObject = Label("Coin Text", "", hud).gameObject;
		menu.inventoryGameObject = canvas;

		// Store entrance at z -40, a radius-1.5 trigger, with the keeper 5 beyond it.
		GameObject entrance = Obj("Store Entrance", new Vector3(0, 1, -40));
		Body(entrance, 1.5f);
		StoreTrigger trigger = entrance.AddComponent<StoreTrigger>();
		trigger.shopBox = store;
		trigger.camManagerGameObject = cameras.gameObject;
		trigger.inventoryDisplayContainer = inventory.InventoryDisplayContainer;
		menu.storeEntranceTrigger = entrance;
		GameObject keeper = Obj("Store Keeper", new Vector3(0, 1, -45));
		Clips(keeper, "Idle", 1f);
		keeper.AddComponent<StoreKeeper>();
	}

	static void BuildCoins () {
		// Depends on BuildInventoryAndStore having created Coin Text first.
		GameObject coinText = GameObject.Find("Coin Text");
		CoinsManager coins = coinText.AddComponent<CoinsManager>();
		Sound(coinText, "Coin");
		GameObject container = Obj("Coins", new Vector3(60, 1, 0));
		Sound(container, "Coin");
		// Six yellow coins at x 60, 5 apart along z from 0 to 25.
		for (int i = 0; i < 6; i++) {
			Coin("Coin", new Vector3(60, 1, 5 * i), container, Color.yellow);
		}
		// One inactive green set per difficulty, four in all.
		coins.normalGreenCoins = GreenCoins("Normal Green Coins");
		coins.hardGreenCoins = GreenCoins("Hard Green Coins");
		coins.veryHardGreenCoins = GreenCoins("Very Hard Green Coins");
		coins.evilGreenCoins = GreenCoins("Evil Green Coins");
	}

	/// <summary>
	/// Each set is an inactive parent at (80,1,0) with four green coins 8 apart along z, from 0 to
	/// 24; all four sets share these positions.
	/// </summary>
	static GameObject GreenCoins (string name) {
		GameObject set = Obj(name, new Vector3(80, 1, 0), null, false);
		for (int i = 0; i < 4; i++) {
			Coin("Green Coin", new Vector3(80, 1, 8 * i), set, Color.green);
		}
		return set;
	}

	/// <summary>
	/// Unlike the template, these coins are active, placed under a parent and have no Rigidbody.
	/// </summary>
	static void Coin (string name, Vector3 position, GameObject parent, Color colour) {
		GameObject coin = Obj(name, position, parent);
		coin.AddComponent<CollectCoin>().coinColour = colour;
		coin.AddComponent<MeshRenderer>();
		Body(coin, 1);
	}

	/// <summary>
	/// Needs BuildHud first, as every trigger shares the HUD dialog box; the radius-1.5 trigger
	/// also gets the notes counter.
	/// </summary>
	static DialogTrigger Speech (string name, Vector3 position, GameObject parent, string speech, GameObject notes) {
		GameObject go = Obj(name, position, parent);
		Body(go, 1.5f);
		DialogTrigger trigger = go.AddComponent<DialogTrigger>();
		trigger.speechText = speech;
		trigger.dialogBox = dialog.gameObject;
		trigger.notesCounterBox = notes;
		return trigger;
	}

	static void BuildEvents (GameObject coin) {
		NotesCollector notes = Obj("Notes Counter", hud).AddComponent<NotesCollector>();
		Sound(notes.gameObject, "Note");
		notes.collectText = Label("Notes Text", "", notes.gameObject);
		notes.questText = Label("Notes Quest Text", "", quests.gameObject);
		notes.questManager = quests;
		notes.player = player;
		Speech("Sign", new Vector3(0, 1, 30), null, "Welcome! Press Tab for your inventory.", notes.gameObject);
		// Twenty notes in a line at x -30, 15 apart from z 0 to 285; each holds an Info box
		// trigger at its own spot whose speech carries its number.
		for (int i = 0; i < 20; i++) {
			GameObject note = Obj("Note " + (i + 1), new Vector3(-30, 1, 15 * i));
			Speech("Info box", note.transform.position, note, "Note " + (i + 1) + ": the gorilla fears magnets.", notes.gameObject);
		}

		GameObject boxes = Obj("TreasureBoxes");
		Sound(boxes, "Chest_Open");
		TreasureBoxManager chests = boxes.AddComponent<TreasureBoxManager>();
		// The first chest gives 20 coins; the second holds the Magnet item.
		GameObject coinChest = Obj("Chest 1", new Vector3(40, 1, -40), boxes);
		coinChest.AddComponent<Animator>();
		coinChest.AddComponent<TreasureBox>().coins = 20;
		GameObject itemChest = Obj("Chest 2", new Vector3(60, 1, -40), boxes);
		itemChest.AddComponent<Item>().item = Item.ItemID.Magnet;
		itemChest.AddComponent<Animator>();
		itemChest.AddComponent<TreasureBox>();
		chests.TreasureBoxes = new GameObject[] { coinChest, itemChest };

		// Quest board at (20,1,-40), a radius-1.5 trigger that opens the quest box.
		QuestBoxTrigger board = Obj("Quest Board", new Vector3(20, 1, -40)).AddComponent<QuestBoxTrigger>();
		Body(board.gameObject, 1.5f);
		board.questBox = quests.gameObject;

		DetonationItemManager detonation = Obj("DetonationManager").AddComponent<DetonationItemManager>();
		// The detonator's renderer is disabled and its explosion does not go off on start; the
		// solid radius-2 rock wall at x 85 is the only object listed for destruction.
		GameObject detonator = Obj("Rock Wall Detonator", new Vector3(80, 1, -40));
		detonator.AddComponent<MeshRenderer>().enabled = false;
		ExplodeObject explode = detonator.AddComponent<ExplodeObject>();
		explode.detonator = Obj("Rock Wall Explosion", detonator).AddComponent<Detonator>();
		explode.detonator.explodeOnStart = false;
		explode.timer = Timer("Detonation Timer", hud);
		GameObject wall = Obj("Rock Wall", new Vector3(85, 1, -40));
		wall.AddComponent<MeshRenderer>();
		Body(wall, 2, false);
		explode.objectsToDestroy = new GameObject[] { wall };
		detonation.detonators = new GameObject[] { detonator };

		// The four events read fields set by BuildHud, BuildDeath and BuildPlayer.
		BuildMagnet();
		BuildRace();
		BuildWhale(coin);
		BuildHerding();
	}

	static void BuildMagnet () {
		GameObject go = Obj("MagnetEvent", new Vector3(150, 1, 0));
		Sound(go, "Explosion", 3);
		MagnetScript magnet = go.AddComponent<MagnetScript>();
		magnet.timer = Timer("Magnet Timer", hud);
		// The gorilla stands 40 ahead of the event with a radius-3 trigger; its dying copy, 15 up
		// and scaled by 10, starts inactive.
		magnet.realGorilla = Obj("Gorilla", new Vector3(150, 1, 40));
		Body(magnet.realGorilla, 3);
		magnet.realGorilla.AddComponent<GorillaBehaviour>();
		magnet.realGorilla.AddComponent<AnimateGorilla>();
		magnet.realGorilla.AddComponent<anim>().howlAnim = Clips(magnet.realGorilla, "Howl", 2f);
		magnet.deathGorilla = Obj("Dying Gorilla", new Vector3(150, 15, 40), null, false);
		magnet.deathGorilla.transform.localScale = new Vector3(10, 10, 10);
		Clips(magnet.deathGorilla, "Howl", 2f);
		Physical(magnet.deathGorilla, true);
		// The magnet starts inactive at z 5, with a kinematic Rigidbody.
		magnet.magnet = Obj("Magnet", new Vector3(150, 1, 5), null, false);
		Physical(magnet.magnet, true);
		magnet.lava = Obj("Lava", new Vector3(150, 0, 80));
		// Lava is a radius-5 trigger whose LavaScript links to the death controller.
		Body(magnet.lava, 5);
		magnet.lava.AddComponent<LavaScript>().deathController = death;
		magnet.lavaSteam = Obj("Lava Steam", new Vector3(150, 2, 80));
		magnet.barrierParent = Obj("Magnet Barriers", new Vector3(150, 0, 0), null, false);
		magnet.lavaRockPrefab = LavaRock();
		// Rocks spawn at (150,30,400), the same spot as the volcano blast, which does not go off
		// on start.
		magnet.lavaRockSpawnPosition = Obj("Volcano", new Vector3(150, 30, 400)).transform;
		magnet.detonator = Obj("Volcano Blast", new Vector3(150, 30, 400)).AddComponent<Detonator>();
		magnet.detonator.explodeOnStart = false;
		magnet.questManager = quests;
		magnet.musicManager = music;
	}

	static void BuildRace () {
		RacingManager race = Obj("RacingEvent", new Vector3(0, 1, 100)).AddComponent<RacingManager>();
		race.startingPos = Obj("StartPosition", new Vector3(0, 1, 100));
		race.startingLine = Obj("Starting Line", new Vector3(0, 1, 102));
		race.startingLineHorse = Obj("Horse Start", new Vector3(-4, 1, 102));
		race.startingLinePlayer = Obj("Player Start", new Vector3(0, 1, 102));
		// Normal and hard courses differ only in spacing: 100 and 120.
		race.normalTargets = Course("Normal Race Course", 100);
		race.hardTargets = Course("Hard Race Course", 120);
		race.player = player;
		race.raceStatus = Label("Race Status", "", hud, false);
		race.winColour = Color.green;
		race.loseColour = Color.red;
		race.timer = Timer("Race Timer", hud);
		race.questManager = quests;
		race.deathController = death;

		HorseAI horse = Obj("Horse", new Vector3(-40, 1, 100)).AddComponent<HorseAI>();
		horse.horseSpeed = 8;
		horse.horsePathLocations = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// Four points on a 20 by 20 square: i/2 picks x (-40 or -60) and (i+1)/2 % 2 picks z
			// (100 or 120), giving (-40,100), (-40,120), (-60,120), (-60,100) in walking order.
			horse.horsePathLocations[i] = Obj("Horse Path " + (i + 1), new Vector3(-40 - 20 * (i / 2), 1, 100 + 20 * ((i + 1) / 2 % 2)));
		}
		// Holds the same array object, not a copy, so changes to either array's elements show in
		// both.
		horse.defaultHorsePathLocations = horse.horsePathLocations;
		race.horseAI = horse;

		// The hoverboard waits inactive on the starting line, with a kinematic Rigidbody.
		GameObject board = Obj("Hoverboard", new Vector3(0, 1, 102), null, false);
		board.AddComponent<MeshRenderer>();
		Physical(board, true);
		RideHoverBoard ride = board.AddComponent<RideHoverBoard>();
		ride.board = board;
		ride.player = player;
		ride.dummyPlayer = Obj("Dummy Player", board, false);
		ride.camManager = cameras;
		ride.musicManager = music;
		race.vehicle = ride;
	}

	/// <summary>
	/// Inactive course with four checkpoints on x 0 from z 100 + spacing onward, e.g. spacing 100
	/// gives z 200, 300, 400 and 500.
	/// </summary>
	static GameObject Course (string name, float spacing) {
		GameObject course = Obj(name, null, false);
		for (int i = 0; i < 4; i++) {
			Obj("Race Checkpoint " + (i + 1), new Vector3(0, 1, 100 + spacing * (i + 1)), course);
		}
		return course;
	}

	static void BuildWhale (GameObject coin) {
		WhaleEvent whale = Obj("WhaleEvent", new Vector3(-150, 1, 80)).AddComponent<WhaleEvent>();
		whale.pondPoints = Obj("PondPoints");
		// Five pond points: the centre (-150,0,100) and 15 to each side of it.
		Vector3[] offsets = { new Vector3(0, 0, 0), new Vector3(15, 0, 0), new Vector3(-15, 0, 0), new Vector3(0, 0, 15), new Vector3(0, 0, -15) };
		for (int i = 0; i < offsets.Length; i++) {
			Obj("Pond Point " + (i + 1), new Vector3(-150, 0, 100) + offsets[i], whale.pondPoints);
		}
		// The whale has a kinematic Rigidbody and a radius-2 trigger.
		GameObject orca = Obj("Killer Whale", new Vector3(-150, 0, 110));
		Physical(orca, true);
		Body(orca, 2);
		PondWhaleAI ai = orca.AddComponent<PondWhaleAI>();
		ai.whaleSpeed = 2;
		ai.currentSKR = Obj("Whale Body", orca).AddComponent<SkinnedMeshRenderer>();
		ai.ghostWhaleMaterials = new Material[] { Mat("ghost whale") };
		ai.normalWhaleMaterials = new Material[] { Mat("whale") };
		whale.bigWhale = orca;
		whale.player = player;
		// The sardine is an inactive template made by Enemy, each dropping 1 coin; three are
		// wanted.
		whale.sardinePrefab = Enemy("Sardine", null, "Sardine_Die", 0.5f, coin, 1);
		whale.timer = Timer("Whale Timer", hud);
		whale.questManager = quests;
		whale.textManager = dialog;
		whale.numberOfSardines = 3;
		whale.musicManager = music;
	}

	/// <summary>
	/// With at null this creates an inactive template named name; otherwise it adds to at. Each
	/// enemy gets a radius-1 trigger and an inactive "Dead " + name object holding only the death
	/// clip, given to KillEnemy with the clip name, coin template and coin count.
	/// </summary>
	static GameObject Enemy (string name, GameObject at, string deathClip, float deathLength, GameObject coin, int coins) {
		GameObject enemy = at ?? Obj(name, null, false);
		Body(enemy, 1);
		GameObject dead = Obj("Dead " + name, null, false);
		Clips(dead, deathClip, deathLength);
		KillEnemy kill = enemy.AddComponent<KillEnemy>();
		kill.DeathPrefab = dead;
		kill.deathAnimationName = deathClip;
		kill.enemy = enemy;
		kill.spawnCoinPrefab = coin;
		kill.deathSpeed = 1;
		kill.coinsToSpitOut = coins;
		return enemy;
	}

	static void BuildHerding () {
		// Centre of the herding field.
		Vector3 field = new Vector3(100, 0, -150);
		GameObject targets = Obj("AI Target Points");
		// Four AI targets at the corners of an 8 by 8 square about the field centre.
		Vector3[] corners = { new Vector3(4, 0, 4), new Vector3(-4, 0, 4), new Vector3(4, 0, -4), new Vector3(-4, 0, -4) };
		for (int i = 0; i < corners.Length; i++) {
			Obj("AI Target " + (i + 1), field + corners[i], targets);
		}
		GameObject pen = Obj("Pen 2 Targets");
		for (int i = 0; i < 3; i++) {
			// Pen targets at x 90, 100 and 110 along z -200.
			Obj("Pen Target " + (i + 1), new Vector3(90 + 10 * i, 0, -200), pen);
		}
		Obj("Gate Target", new Vector3(105.5f, 0, -158.3f), Obj("Pen 2 Gate Targets"));
		// The gate shares the gate target's position, tagged PenGate with a radius-2 trigger.
		GameObject gate = Obj("Pen Gate", new Vector3(105.5f, 0, -158.3f));
		gate.tag = "PenGate";
		Body(gate, 2);

		ScoringManager scoring = Obj("ScoringManager").AddComponent<ScoringManager>();
		Sound(scoring.gameObject, "Capture");
		Sound(scoring.gameObject, "Score");
		Sound(scoring.gameObject, "One_Up");
		scoring.maxCooldownTime = 5;
		scoring.cooldownTicksPerSecond = 50;
		scoring.comboSliderDisplay = Obj("Combo Slider", hud).AddComponent<Slider>();
		// Score texts start at "0"; the quest texts start with their fixed prefixes.
		scoring.captureComboText = Label("Combo Text", "0", hud);
		scoring.scoreText = Label("Score Text", "0", hud);
		scoring.player = player;
		scoring.questManager = quests;
		scoring.babyScoreText = Label("Baby Score Text", "Score ", quests.gameObject);
		scoring.beastScoreText = Label("Beast Score Text", "Score ", quests.gameObject);
		scoring.comboQuestText = Label("Combo Quest Text", "Capture combo of ", quests.gameObject);

		// Inactive animal template without a parent, with idle, walk and run clips and a solid
		// radius-1 body.
		GameObject animal = Obj("Animal", null, false);
		AnimalAI ai = animal.AddComponent<AnimalAI>();
		ai.nextMinDistanceWhenSpooked = 5;
		animal.AddComponent<NavMeshAgent>();
		Clips(animal, "Allosaurus_Idle", 1f, "Allosaurus_Walk", 1f, "Allosaurus_Run", 0.6f);
		Sound(animal, "Growl");
		Sound(animal, "Spooked");
		Body(animal, 1, false);
		Obj("Animal Body", animal).AddComponent<SkinnedMeshRenderer>().materials = new Material[] { Mat("skin") };

		AnimalSpawnManager spawner = Obj("Animal Spawn Manager", field).AddComponent<AnimalSpawnManager>();
		spawner.maxSpawnAmount = 10;
		spawner.spawnFreqSeconds = 1;
		spawner.animal = animal;
		spawner.goldSkinMaterials = new Material[] { Mat("gold skin") };
		spawner.spawnPoints = new Transform[3];
		for (int i = 0; i < 3; i++) {
			// Three spawn points around the field centre at offsets (-3,0,0), (0,0,3) and (3,0,0).
			spawner.spawnPoints[i] = Obj("Animal Spawn " + (i + 1), field + new Vector3(3 * i - 3, 0, i == 1 ? 3 : 0), spawner.gameObject).transform;
		}
	}

	static void BuildCreatures (GameObject coin) {
		WolfSpawnManager wolves = Obj("Enemy Spawn Manager", new Vector3(-300, 0, -300)).AddComponent<WolfSpawnManager>();
		wolves.spawnPoints = new GameObject[] { Obj("Wolf Spawn", new Vector3(-300, 0, -300), wolves.gameObject) };
		// The wolf template drops 3 coins; its clips are set to loop.
		GameObject wolf = Enemy("Wolf", null, "Wolf_Die", 1f, coin, 3);
		wolf.AddComponent<NavMeshAgent>();
		Animation wolfAnimation = Clips(wolf, "Allosaurus_Walk", 1f, "Allosaurus_Run", 0.6f, "Allosaurus_Attack02", 0.8f);
		wolfAnimation.wrapMode = WrapMode.Loop;
		wolf.AddComponent<WolfAI>();
		Sound(wolf, "Footstep");
		Sound(wolf, "Footstep_Right");
		Sound(wolf, "Roar");
		Sound(wolf, "Scream");
		// The wolf template sits at the origin, so its bite box lies 1.5 ahead along z.
		GameObject bite = Obj("Wolf Attack HitBox", new Vector3(0, 0, 1.5f), wolf);
		Body(bite, 1);
		bite.AddComponent<WolfAttackHitBox>().animation = wolfAnimation;
		wolves.wolfPrefab = wolf;

		// The spider is an active object at (-100,0,-100), not a template, and drops 2 coins.
		GameObject spider = Enemy("Spider", Obj("Spider", new Vector3(-100, 0, -100)), "Spider_Die", 1f, coin, 2);
		SpiderAI spiderAI = spider.AddComponent<SpiderAI>();
		spider.AddComponent<NavMeshAgent>().speed = 3;
		Clips(spider, "Spider_Walk", 1f);
		spiderAI.movePoints = new Transform[3];
		for (int i = 0; i < 3; i++) {
			// Points at (-100,0,-100), (-110,0,-100) and (-120,0,-110), as i/2 is 0, 0, 1.
			spiderAI.movePoints[i] = Obj("Spider Point " + (i + 1), new Vector3(-100 - 10 * i, 0, -100 - 10 * (i / 2))).transform;
		}

		GameObject banyan = Obj("Banyan", new Vector3(-100, 0, 50));
		// Body returns the collider; its gameObject is the Wandering Dino.
		Body(Obj("Wandering Dino", new Vector3(-100, 1, 50)), 1).gameObject.AddComponent<AnimalMovementAI>();
		// Four barriers 40 from the Banyan on each side, tagged Barrier with radius-20 triggers.
		Vector3[] sides = { new Vector3(0, 0, 40), new Vector3(0, 0, -40), new Vector3(40, 0, 0), new Vector3(-40, 0, 0) };
		foreach (Vector3 side in sides) {
			GameObject barrier = Obj("Barrier", banyan.transform.position + side);
			barrier.tag = "Barrier";
			Body(barrier, 20);
		}

		GameObject bush = Obj("Bush", new Vector3(40, 1, 40));
		bush.transform.localScale = new Vector3(2, 2, 2);
		Body(bush, 1.5f);
		// The bush, scaled by 2, spawns the coin template.
		bush.AddComponent<BushActions>().bushCoin = coin;

		GameObject platform = Obj("Platform", new Vector3(-50, 1, -50));
		Move move = platform.AddComponent<Move>();
		// Both collider fields hold the same radius-2.5 trigger.
		move.collider1 = move.collider2 = Body(platform, 2.5f);
		// Debug Text was built in BuildHud.
		move.debugTextView = GameObject.Find("Debug Text").GetComponent<Text>();
		move.player = player;
		move.boardMovement = new Vector3(5, 0, 0);
		move.reverseSeconds = 4;
		GameObject box = Obj("Box", new Vector3(-80, 1, -50));
		Physical(box, true);
		box.AddComponent<MoveBox>();
	}

	static void BuildEnd () {
		// End trigger at (0,1,-100), behind a solid radius-7 fence at -95.
		EndGame end = Obj("End Trigger", new Vector3(0, 1, -100)).AddComponent<EndGame>();
		Body(end.gameObject, 1.5f);
		end.blockingFence = Obj("Fence", new Vector3(0, 1, -95));
		Body(end.blockingFence, 7, false);
		quests.endgame = end;
		Obj("Leaderboard").AddComponent<dreamloLeaderBoard>();

		GameObject go = Obj("Level Clear Event", null, false);
		LevelClearEventManager clear = go.AddComponent<LevelClearEventManager>();
		Sound(go, "Result");
		Sound(go, "Menu_Move");
		Sound(go, "Menu_Select");
		end.levelClearEvent = clear;
		clear.mainHudCanvas = hud;
		clear.levelClearCanvas = Obj("Level Clear Canvas", go);
		clear.panelBackground = Obj("Panel Background", go).AddComponent<Image>();
		clear.resultsPanel = Obj("Results Panel", go).AddComponent<Image>();
		clear.resultsPanel.enabled = false;
		// Parallel arrays: entry i of texts becomes the text of the label named by entry i of
		// names, so both must keep the same length and order; indices 6 and 7 are the menu
		// options.
		string[] texts = { "LEVEL CLEAR!", "Rating:", "", "Time:", "", "Thanks for playing!", "SUBMIT SCORE", "MAIN MENU", "Submitting" };
		string[] names = { "Title", "Result Label", "Result Value", "Time Label", "Time Value", "Message", "Submit Option", "Menu Option", "Loading Text" };
		clear.textObjects = new Text[texts.Length];
		for (int i = 0; i < texts.Length; i++) {
			clear.textObjects[i] = Label(names[i], texts[i], clear.levelClearCanvas);
			clear.textObjects[i].enabled = false;
		}
		clear.menuOptions = new Text[] { clear.textObjects[6], clear.textObjects[7] };
		clear.player = player;
		// The victory player starts at -110 and has a NavMeshAgent; its destination is at -120.
		clear.victoryPlayer = Obj("Victory Player", new Vector3(0, 1, -110), go);
		clear.victoryPlayer.AddComponent<NavMeshAgent>();
		clear.camManager = cameras;
		clear.victoryDestination = Obj("Victory Destination", new Vector3(0, 1, -120)).transform;
		clear.musicManager = music;
		clear.nameField = Rect("Name Field", new Vector3(400, 200, 0), clear.levelClearCanvas);
		clear.backgroundTransitionSpeed = 1;
		clear.backgroundTransitionInterval = 0.05f;

		// Reached through the LevelStartup component on Level Startup, which BuildDeath created.
		ApocalypseEvent boss = GameObject.Find("Level Startup").GetComponent<LevelStartup>().apocalypseEvent;
		Sound(boss.gameObject, "Boss_Hit");
		boss.playerStartingPos = Obj("Boss Arena Start", new Vector3(300, 1, 0)).transform;
		boss.player = player;
		boss.boss = Obj("Boss", new Vector3(300, 1, 60), null, false);
		// The boss body, 46 up, is tagged Boss with a radius-30 trigger.
		GameObject body = Obj("Boss Body", new Vector3(300, 46, 60), boss.boss);
		body.tag = "Boss";
		Body(body, 30);
		boss.healthBarObject = Obj("Boss Health Bar", hud, false);
		// Health slider runs to 100 and starts full.
		boss.bossHealth = boss.healthBarObject.AddComponent<Slider>();
		boss.bossHealth.maxValue = 100;
		boss.bossHealth.value = 100;
		boss.safeZone = Obj("Safe Zone", new Vector3(300, 1, 0), boss.gameObject);
		boss.revengeBox = Obj("Revenge Box", new Vector3(300, 1, 10));
		boss.timer = Timer("Boss Timer", hud);
		boss.lavaRockPrefab = LavaRock();
		boss.wallGorilla = Obj("Wall Gorilla", new Vector3(300, 1, -20));
		boss.eruptionRate = 1.5f;
		boss.levelClearEventManager = clear;
		boss.musicManager = music;
		// The boss trigger sits under the safe zone, 20 ahead of the arena start.
		GameObject trigger = Obj("Boss Trigger", new Vector3(300, 1, 20), boss.safeZone);
		Body(trigger, 1.5f);
		trigger.AddComponent<BossTrigger>().apocalypseEvent = boss;
	}
}
