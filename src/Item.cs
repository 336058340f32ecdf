/*
 * Defines an inventory item whose kind is chosen through item. Awake fills in its display name,
 * description and price from that kind and, for some kinds, from the GlobalVars difficulty. Use
 * runs the kind's effect by finding scene objects by name, reports failures through the dialog
 * box's textManager, and returns a bool to its caller. Awake runs once per component, so changing
 * item later does not refresh name, description or cost.
 */
using UnityEngine;

public class Item : MonoBehaviour {
	public ItemID item;

	public string name;
	public string description;
	public int cost;

	/// <summary>
	/// Empty is value 0, the default of a new field, so an item with nothing assigned behaves as
	/// Empty.
	/// </summary>
	public enum ItemID {
		Empty, Dynamite, Helmet, Key, Snorkel, Circ_Board, Magnet, Board, Radio
	};

	public void Awake() {
		// Some kinds have a fixed cost. Others scale by difficulty. A difficulty with no case in
		// an inner switch, such as APOCALYPSE, leaves cost at its previous value.
		switch (item) {
		case ItemID.Empty:
			name = "Emtpy";
			description = "You shouldn't see this";
			cost = -9999;
			break;
		case ItemID.Dynamite:
			name = "Dynamite";
			description = "Blow Stuff up";
			// Dynamite starts at 10 on NORMAL and rises by 5 per level, reaching 25 on EVIL.
			switch (GlobalVars.difficultySetting) {
				case GlobalVars.DifficultySetting.NORMAL:
					cost = 10;
					break;
				case GlobalVars.DifficultySetting.HARD:
					cost = 15;
					break;
				case GlobalVars.DifficultySetting.VERY_HARD:
					cost = 20;
					break;
				case GlobalVars.DifficultySetting.EVIL:
					cost = 25;
					break;
			}
			break;
		case ItemID.Helmet:
			name = "Helmet";
			description = "Gives extra hit before death";
			switch (GlobalVars.difficultySetting) {
				case GlobalVars.DifficultySetting.NORMAL:
					cost = 15;
					break;
				case GlobalVars.DifficultySetting.HARD:
					cost = 20;
					break;
				case GlobalVars.DifficultySetting.VERY_HARD:
					cost = 25;
					break;
				case GlobalVars.DifficultySetting.EVIL:
					cost = 30;
					break;
			}
			break;
		case ItemID.Key:
			name = "Key";
			description = "Since when are key's so expensive";
			switch (GlobalVars.difficultySetting) {
				case GlobalVars.DifficultySetting.NORMAL:
					cost = 5;
					break;
				case GlobalVars.DifficultySetting.HARD:
					cost = 10;
					break;
				case GlobalVars.DifficultySetting.VERY_HARD:
					cost = 15;
					break;
				case GlobalVars.DifficultySetting.EVIL:
					cost = 20;
					break;
			}
			break;
		case ItemID.Snorkel:
			name = "Snorkel";
			description = "Used to preevnt drownings";
			cost = 200;
			break;
		case ItemID.Circ_Board:
			name = "Circuit Board";
			description = "No idea where this came from";
			cost = 666;
			break;
		case ItemID.Magnet:
			name = "Magnet";
			description = "Attracts fur";
			cost = 0;
			break;
		case ItemID.Board:
			name = "Mini Hoverboard";
			description = "Ridable";
			// The hoverboard's steps widen with difficulty: 25, 35, 50, then 75.
			switch (GlobalVars.difficultySetting) {
				case GlobalVars.DifficultySetting.NORMAL:
					cost = 25;
					break;
				case GlobalVars.DifficultySetting.HARD:
					cost = 35;
					break;
				case GlobalVars.DifficultySetting.VERY_HARD:
					cost = 50;
					break;
				case GlobalVars.DifficultySetting.EVIL:
					cost = 75;
					break;
			}
			break;
		case ItemID.Radio:
			name = "Defective Radio";
			description = "Tuned to Sardine FM";
			cost = 0;
			break;
		}
	}

	/// <summary>
	/// Returns false when the item could not act and true when its effect ran. Board and Radio
	/// always return false. Kinds with no effect fall through to the final true.
	/// </summary>
	public bool Use() {
		// Requires a "Display Canvas" object with a DialogTrigger whose dialogBox has a
		// textManager. It is fetched on every use, even for kinds that never speak.
		textManager speechPopup = GameObject.Find("Display Canvas").GetComponent<DialogTrigger>().dialogBox.GetComponent<textManager>();
		switch (item) {
		case ItemID.Empty:
			Debug.Log("Used Empty item");
			break;
		case ItemID.Dynamite:
			Debug.Log("Used Dynamite item");
			DetonationItemManager detonationManager = GameObject.Find("DetonationManager").GetComponent<DetonationItemManager>();
			GameObject detonator = detonationManager.GetNearbyDetonator();
			// A detonator that has already gone off counts as none, so each detonator can start
			// only one sequence.
			if (detonator == null || detonator.GetComponent<ExplodeObject>().detonated) {
				speechPopup.speak("Nothing to use detonator on here");

				return false;
			} else {
				detonator.GetComponent<ExplodeObject>().CommenceSequence();

				return true;
			}
		case ItemID.Helmet:
			Debug.Log("Used Helmet item");
			PlayerStats pstats = GameObject.Find("Player").GetComponent<PlayerStats>();
			pstats.PutOnHelmet();
			return true;
		case ItemID.Key:
			Debug.Log("Used Key item");
			TreasureBoxManager tbm = GameObject.Find ("TreasureBoxes").GetComponent<TreasureBoxManager>();
			CoinsManager cman = GameObject.Find("Coin Text").GetComponent<CoinsManager>();
			InventoryManager im = GameObject.Find("Display Canvas").GetComponent<InventoryManager>();
			// getCloseBox returns null when no chest is in reach, which leads to the final else
			// message.
			TreasureBox toOpen = tbm.getCloseBox();
			if (toOpen != null) {
				if (toOpen.opened) {
					speechPopup.speak("This chest has already been looted!");

					return false;
				}
				// A chest with a nonzero coin count pays out coins. Only a chest holding zero
				// coins hands over its item instead.
				if (toOpen.coins != 0) {
					speechPopup.speak ("Found " + toOpen.coins + " Coins!");
					toOpen.OpenChest();
					cman.AddCoins(toOpen.coins);

					return true;
				} else {
					// A result of -1 means the inventory is full. The chest then stays closed, so
					// it can be tried again after a slot is freed.
					int freeslot = im.getNextFreeSlot ();

					if (freeslot == -1) {
						speechPopup.speak ("Not enough room for more items");

						return false;
					}

					speechPopup.speak("Found " + toOpen.item.name);
					toOpen.OpenChest();
					// Only the ItemID is written into the free slot's Item component.
					im.ItemSlots[freeslot].GetComponent<Item>().item = toOpen.item.item;

					return true;
				}
			} else {
				speechPopup.speak ("There's no home for the key here...");

				return false;
			}
		case ItemID.Snorkel:
			Debug.Log("Used Snorkel item");
			break;
		case ItemID.Circ_Board:
			Debug.Log("Used Circuit Board item");
			break;
		case ItemID.Magnet:
			Debug.Log("Used Magnet item");
			MagnetScript ms = GameObject.Find("MagnetEvent").GetComponent<MagnetScript>();
			if (ms.WithinUsageDistance()) {
				ms.ActivateMagnet();

				return true;
			} else {
				speechPopup.speak("Magnet is useless here.");

				return false;
			}
		case ItemID.Board:
			Debug.Log("Used Hover Board item");

			GameObject player = GameObject.Find("Player");
			GameObject finalCheckPoint = GameObject.Find("StartPosition");
			RacingManager racingManager = GameObject.Find("RacingEvent").GetComponent<RacingManager>();
			// The hoverboard is the RacingManager's vehicle, so its RideHoverBoard state decides
			// whether this use mounts or dismounts.
			RideHoverBoard rhb = racingManager.vehicle.GetComponent<RideHoverBoard>();

			//if player is riding,
			//leave hoverboard
			if (rhb.isRiding) {
				rhb.ExitRidingMode();

				return false;
			}

			// The distance to StartPosition picks the branch. For example, 7.5 units away with the
			// race not won starts the race, while 40 units away after a win mounts the board.
			float dis = Vector3.Distance(player.transform.position, finalCheckPoint.transform.position);

			//if the player is near the horse,
			//start race with the horse, or
			//if the player has already completed the race, they can ride the horse
			if (dis < 10f) {

				if (racingManager.raceState == RacingManager.RACE_STATE.WON) {
					speechPopup.speak("You have already beaten the horse!");
				} else {
					racingManager.BeginRace();
					// lockedOut is set while a race is started from here and cleared when free
					// riding begins.
					rhb.lockedOut = true;
				}
			}
			else {

				//if the player has already completed the race, they can ride the horse
				if (racingManager.raceState == RacingManager.RACE_STATE.WON) {

					rhb.EnterRidingMode();
					rhb.lockedOut = false;
				}
				//if not near the horse and not completed the race, nothing happens except message
				else {
					speechPopup.speak("You don't have the confidence to ride this thing out in the open yet!");
				}
			}

			// Board reports false whatever happened above.
			return false;
		case ItemID.Radio:
			Debug.Log ("Used Radio item");
			WhaleEvent radioTuner = GameObject.Find("WhaleEvent").GetComponent<WhaleEvent>();

			//can't use radio more than once
			if(radioTuner.eventOver || radioTuner.eventUnderway) {
				speechPopup.speak("The sardines have already reacted to the radio!");

				return false;
			} else {
				//if within range, begin event
				if(radioTuner.WithinTriggerDistance()) {
					radioTuner.BeginEvent();
				}
				else {
					speechPopup.speak("Too far away for sardines to hear radio");
				}
			}

			// Radio reports false even when the event has just begun.
			return false;
		}

		//in case event doesn't return something
		return true;
	}
}
