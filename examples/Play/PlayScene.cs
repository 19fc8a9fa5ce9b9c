// Unity's part for the PlayGame scene: what the scene file holds (objects, components, inspector
// values, blank placeholder sprites and clips), built in code, and the frames and taps that Unity
// and the player give. The tests build the same scene through it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// All state is static, so only one scene is held at a time; each Build call overwrites every
/// field, and objects from an earlier build stay in Engine.objects unless something destroys them.
/// </summary>
public static class PlayScene
{
	/// <summary>
	/// Seconds of frames that Tap runs after each tap and that the start runs after building; at
	/// Engine.step 0.02 that is about 25 frames.
	/// </summary>
	public const float settle = 0.5f;
	/// <summary>
	/// The type to build with again when the game loads PlayGame during Run.
	/// </summary>
	public static int typePlay;
	public static Camera camera;
	public static GameObject pausePanel, shopPanel, popup;
	public static TMPro.TextMeshPro score, itemFind, itemRefresh, combo, itemResetInShop, itemSharchInShop, popupText;
	public static List<Sprite> bgPikachu;
	/// <summary>
	/// Set once the game loads any other level; Screen then prints only a placeholder, and only
	/// Build clears it.
	/// </summary>
	public static bool menu;

	/// <summary>
	/// Writes a field by reflection, as the inspector fills serialized fields; if no field has that
	/// name, GetField gives null and SetValue throws NullReferenceException.
	/// </summary>
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent);
		obj.transform.localPosition = position;
		return obj;
	}

	/// <summary>
	/// Adds a collider so Physics.Raycast can hit the button, and a bg child at index 0, the child
	/// whose sprite UIButton.ChangSprite swaps.
	/// </summary>
	static GameObject Button(string name, Vector3 position, Transform parent = null)
	{
		GameObject obj = Make(name, position, parent);
		obj.AddComponent<BoxCollider>();
		Make("bg", new Vector3(0, 0), obj.transform).AddComponent<SpriteRenderer>().sprite = new Sprite { name = "bg_Button" };
		return obj;
	}

	static TMPro.TextMeshPro Text(string name, Vector3 position, Transform parent = null)
	{
		return Make(name, position, parent).AddComponent<TMPro.TextMeshPro>();
	}

	static List<Sprite> Sprites(params string[] names)
	{
		return names.Select(n => new Sprite { name = n }).ToList();
	}

	/// <summary>Builds the PlayGame scene; its behaviours wake as Unity's loader wakes them.</summary>
	public static void Build(int typePlayStart)
	{
		typePlay = typePlayStart;
		menu = false;
		// Orthographic size 7 over Screen.height 1280 makes 14 world units span the screen, about
		// 91.4 pixels per unit, the scale WorldToScreenPoint uses in Tap.
		camera = Make("Main Camera", new Vector3(0, 0, -10)).AddComponent<Camera>();
		camera.orthographicSize = 7;

		GameObject prefabs = Make("Prefabs", new Vector3(0, 0));
		// Inactive, so the prefab tile and wave are skipped by Raycast and GameObject.Find, which
		// both require activeInHierarchy.
		prefabs.SetActive(false);
		GameObject pikachu = Make("Pikachu", new Vector3(0, 0), prefabs.transform);
		pikachu.AddComponent<SpriteRenderer>();
		// The tile's hit box: 0.45 by 0.5 units before the tile's world scale is applied.
		pikachu.AddComponent<BoxCollider>().size = new Vector3(0.45f, 0.5f, 1);
		Make("bg", new Vector3(0, 0), pikachu.transform).AddComponent<SpriteRenderer>();
		GameObject wave = Make("Wave", new Vector3(0, 0), prefabs.transform);
		Make("line", new Vector3(0, 0), wave.transform).AddComponent<SpriteRenderer>().enabled = false;

		score = Text("Score", new Vector3(0, 6.2f));
		itemFind = Text("ItemFind", new Vector3(-1.5f, -5.6f));
		itemRefresh = Text("ItemRefresh", new Vector3(1.5f, -5.6f));
		combo = Text("Combo", new Vector3(0, 5.6f));
		// Zero scale hides the combo text: Screen prints it only when its x scale is above 0, and
		// GameController.AddScore sets the scale to 1.
		combo.transform.localScale = new Vector3(0, 0);
		Button(NameButtonInGame.PauseGame, new Vector3(-2.5f, 6.2f));
		Button(NameButtonInGame.ShopItem, new Vector3(2.5f, 6.2f));
		Button(NameButtonInGame.FindPikachuCanEat, new Vector3(-1.5f, -6.2f));
		Button(NameButtonInGame.ChangePositionMap, new Vector3(1.5f, -6.2f));
		// The panels sit at z -1 and the popup at z -2, nearer the camera at z -10 than the board
		// at 0, so Raycast, which keeps the nearest box, hits their buttons first.
		pausePanel = Make("PausePanel", new Vector3(0, 0, -1));
		Button(NameButtonInGame.Replay, new Vector3(-2, 1), pausePanel.transform);
		Button(NameButtonInGame.BackHome, new Vector3(0, 1), pausePanel.transform);
		Button(NameButtonInGame.B_Share, new Vector3(2, 1), pausePanel.transform);
		pausePanel.SetActive(false);
		shopPanel = Make("ShopPanel", new Vector3(0, 0, -1));
		Button(NameButtonInGame.OffShopItem, new Vector3(0, -2), shopPanel.transform);
		itemResetInShop = Text("ItemResetInShop", new Vector3(-1, 0), shopPanel.transform);
		itemSharchInShop = Text("ItemSharchInShop", new Vector3(1, 0), shopPanel.transform);
		shopPanel.SetActive(false);
		popup = Make("Popup", new Vector3(0, 0, -2));
		popupText = Text("PopupText", new Vector3(0, 0), popup.transform);
		popup.SetActive(false);

		GameObject manager = Make("GameManager", new Vector3(0, 0));
		// Kept inactive while components are added, so AddComponent wakes none of them before
		// their fields are set; SetActive(true) at the end wakes them in the order added.
		manager.SetActive(false);
		manager.AddComponent<UICommon>();
		UIGame uiGame = manager.AddComponent<UIGame>();
		uiGame.speedScale = 10;
		uiGame.v2_ScaleMaxPikachu = new Vector2(2.6f, 2.6f);
		Set(uiGame, "obj_PikachuPrefabs", pikachu);
		Set(uiGame, "obj_WavePrefabs", wave);
		GameController gameController = manager.AddComponent<GameController>();
		gameController.typePlay = typePlayStart;
		gameController.tex_Combo = combo;
		// typeEnemyMax + 1 sprites, pikachu_0 to pikachu_6 for the default 6, because tile types
		// start at 1 and ChangPositionMap indexes this list by type.
		Set(gameController, "lis_SprPikachu", Sprites(Enumerable.Range(0, gameController.typeEnemyMax + 1).Select(i => "pikachu_" + i).ToArray()));
		bgPikachu = Sprites("bg_Pikachu", "bg_PikachuChosed");
		// The same list object is handed to UIButton below, so Screen can spot a selected tile by
		// comparing its background with bgPikachu[1].
		Set(gameController, "lis_BGPikachu", bgPikachu);
		Set(gameController, "tex_Score", score);
		Set(gameController, "tex_ItemFind", itemFind);
		Set(gameController, "tex_ItemRefresh", itemRefresh);
		ButtonGame buttonGame = manager.AddComponent<ButtonGame>();
		Set(buttonGame, "shopItem", shopPanel);
		Set(buttonGame, "tex_ItemResetInShop", itemResetInShop);
		Set(buttonGame, "tex_ItemSharchInShop", itemSharchInShop);
		Set(buttonGame, "obj_PauseGame", pausePanel);
		UIButton uiButton = manager.AddComponent<UIButton>();
		Set(uiButton, "lis_SprFeatureGamePlay", Sprites("bg_ButtonChosed"));
		Set(uiButton, "lis_SprPikachu", bgPikachu);
		Set(manager.AddComponent<SoundController>(), "audioSource", manager.AddComponent<AudioSource>());
		GetAudioClip clips = manager.AddComponent<GetAudioClip>();
		clips.clip_Select = new AudioClip { name = "clip_Select" };
		clips.clip_ChoseRightPikachu = new AudioClip { name = "clip_ChoseRightPikachu" };
		clips.clip_WrongPikachu = new AudioClip { name = "clip_WrongPikachu" };
		PopupController popupController = manager.AddComponent<PopupController>();
		Set(popupController, "obj_Popup", popup);
		Set(popupController, "tex_Popup", popupText);
		// One text, read for TypeText.str_EndItem at index 0.
		Set(popupController, "lis_Text", new List<string> { "Ban da het item nay" });
		manager.AddComponent<AdController>();
		manager.SetActive(true);
	}

	/// <summary>Runs frames for that many seconds; a level that the game loads comes up at once.</summary>
	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += Engine.step)
		{
			Engine.Frame();
			// Application.LoadLevel has already destroyed every object during the frame, so the
			// scene is built afresh here; clearing levelToLoad keeps it to one rebuild per load.
			if (Engine.levelToLoad == "PlayGame") Build(typePlay);
			else if (Engine.levelToLoad != null) { menu = true; Engine.Print(Engine.levelToLoad + ": not among these sources, the scene is empty"); }
			Engine.levelToLoad = null;
		}
	}

	public static Vector2 Distance { get { return UIGame.instan.v2_DisPikachu; } }

	/// <summary>The active tile at board cell row r (0 at the bottom), column c, else null.</summary>
	public static GameObject Cell(int r, int c)
	{
		// Row r and column c map to local position (c·Distance.x, r·Distance.y) under the tile
		// parent; FindObjByPos matches within SpecialParameters.epsilon and skips inactive tiles,
		// so an eaten tile gives null.
		return CreatMap.instan.FindObjByPos(GameController.instan.parentPikachu, new Vector2(c * Distance.x, r * Distance.y));
	}

	/// <summary>Taps a world position as the player's finger would, then lets the game settle.</summary>
	public static void Tap(Vector3 world, float wait = settle)
	{
		// Engine.Tap only records the screen point; the first frame of Run lets Input report it,
		// and Frame clears it afterwards.
		Engine.Tap(camera.WorldToScreenPoint(world));
		Run(wait);
	}

	public static void TapCell(int r, int c, float wait = settle)
	{
		// Adds the cell's local offset to the parent's world position, the point the camera then
		// turns into a screen tap.
		Tap(GameController.instan.parentPikachu.transform.position + new Vector3(c * Distance.x, r * Distance.y), wait);
	}

	/// <summary>The board top row first (type, . for none, - shrunk away; [n] selected, (n) suggested), the
	/// texts and the panels that are up.</summary>
	public static string Screen()
	{
		if (menu) return "(StartGame: empty scene)";
		StringBuilder s = new StringBuilder("   ");
		// Row and column counts come from the board size as in CheckCanEat: a height of 7 spacings
		// gives 8 rows, the border ring included.
		int row = Mathf.RoundToInt(UIGame.instan.height / Distance.y) + 1, colum = Mathf.RoundToInt(UIGame.instan.width / Distance.x) + 1;
		for (int c = 0; c < colum; c++) s.Append(c.ToString().PadLeft(2) + " ");
		// Rows print from the top, so row 0, the bottom, comes last.
		for (int r = row - 1; r >= 0; r--)
		{
			s.Append("\n" + r.ToString().PadLeft(2) + " ");
			for (int c = 0; c < colum; c++)
			{
				// Marks are chosen in order: no tile, zero x scale, selected background, non-white
				// colour (a suggestion), else the plain type number.
				GameObject tile = Cell(r, c);
				if (tile == null) s.Append(" . ");
				else if (tile.transform.localScale.x == 0) s.Append(" - ");
				else if (tile.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite == bgPikachu[1]) s.Append("[" + tile.name + "]");
				else if (!tile.GetComponent<SpriteRenderer>().color.Equals(Color.white)) s.Append("(" + tile.name + ")");
				else s.Append(" " + tile.name + " ");
			}
		}
		// The item counts are read from the texts that GameController.DisplayText fills, not from
		// SaveGame.
		s.Append("\nScore " + score.text + "   FindPikachuCanEat " + itemFind.text + "   ChangePositionMap " + itemRefresh.text);
		if (combo.transform.localScale.x > 0) s.Append("\n" + combo.text);
		if (pausePanel.activeSelf) s.Append("\n[pause] Replay BackHome B_Share");
		if (shopPanel.activeSelf) s.Append("\n[shop] " + itemResetInShop.text + " " + itemSharchInShop.text + " OffShopItem");
		if (popup.activeSelf) s.Append("\n[popup] " + popupText.text);
		return s.ToString();
	}
}
