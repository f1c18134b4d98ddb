// Stand-in for the scenes and prefabs that the Unity editor would hold: Menu, Levels, Shop and
// Game, with only the objects, names and links that the scripts look up. The art is blank.
using UnityEngine;

public static class Scenes {
	public static void Build (string name) {
		// A name other than these four builds nothing, so LoadLevel leaves an empty scene; Unity
		// logs an error for a scene it cannot load and keeps the current one.
		switch (name) {
			case "Menu": menu (); break;
			case "Levels": levels (); break;
			case "Shop": shop (); break;
			case "Game": game (); break;
		}
	}

	static GameObject make (string name, GameObject parent = null, float x = 0, float y = 0) {
		GameObject g = new GameObject (name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3 (x, y, 0);
		return g;
	}

	static Sprite art (int width, int height) {
		return Sprite.Create (new Texture2D (width, height), new Rect (0, 0, width, height), new Vector2 (0.5f, 0.5f));
	}

	static SpriteRenderer picture (GameObject g, int width = 100, int height = 100) {
		SpriteRenderer sr = g.AddComponent<SpriteRenderer> ();
		sr.sprite = art (width, height);
		return sr;
	}

	/// <summary>A UI control of type T with its sprite and, when pressable, its collider.</summary>
	static T ui<T> (string name, GameObject parent = null, float x = 0, float y = 0, int width = 100, int height = 100) where T : MSprite {
		GameObject g = make (name, parent, x, y);
		picture (g, width, height);
		if (typeof(MButton).IsAssignableFrom (typeof(T))) g.AddComponent<BoxCollider2D> ();
		return g.AddComponent<T> ();
	}

	static tk2dTextMesh label (string name, GameObject parent = null, float x = 0, float y = 0) {
		return make (name, parent, x, y).AddComponent<tk2dTextMesh> ();
	}

	static T sceneCamera<T> () where T : MScene {
		GameObject g = make ("Main Camera", null, 0, 0);
		g.transform.localPosition = new Vector3 (0, 0, -10);
		g.tag = "MainCamera";
		g.AddComponent<Camera> ();
		return g.AddComponent<T> ();
	}

	static void menu () {
		Menu menu = sceneCamera<Menu> ();
		Host.makingAsset = true;
		menu.music = make ("Music");
		Host.makingAsset = false;
		ui<MButton> ("PlayBtn", null, 0, 1);
		ui<MButton> ("SettingsBtn", null, 0, -1);
	}

	static void levels () {
		Levels levels = sceneCamera<Levels> ();
		ui<MButton> ("BackBtn", null, -7, 4);
		ui<MButton> ("ShopBtn", null, 7, 4);
		MLevelButton tile = ui<MLevelButton> ("tile");
		label ("label", tile.gameObject);
		tile.stars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			tile.stars[i] = make ("star" + (i + 1), tile.gameObject, i * 0.3f - 0.3f, -0.4f);
			tile.stars[i].SetActive (false);
		}
		levels.tile = tile.gameObject;
	}

	static void shop () {
		Shop shop = sceneCamera<Shop> ();
		ui<MButton> ("BackBtn", null, -7, 4);
		shop.GoldCount = label ("GoldCount", null, 6, 4);
		shop.RpgBullet = label ("RpgBullet", null, -4, 0);
		shop.granateBullet = label ("granateBullet", null, -2, 0);
		shop.avtomatBullet = label ("avtomatBullet", null, 0, 0);
		shop.kalashBullet = label ("kalashBullet", null, 2, 0);
		shop.TNTBullet = label ("TNTBullet", null, 4, 0);
		shop.buyRpgBtn = ui<MButton> ("buyRpgBtn", null, -4, -1);
		shop.buyGranateBtn = ui<MButton> ("buyGranateBtn", null, -2, -1);
		shop.buyAvtomatBtn = ui<MButton> ("buyAvtomatBtn", null, 0, -1);
		shop.buyKalashBtn = ui<MButton> ("buyKalashBtn", null, 2, -1);
		shop.buyTntBtn = ui<MButton> ("buyTntBtn", null, 4, -1);
	}

	static GameObject effect (string name, GameObject parent) {
		GameObject g = make (name, parent);
		g.AddComponent<CFX_MyScript> ();
		make ("particles", g).AddComponent<ParticleSystem> ();
		return g;
	}

	static void game () {
		Host.makingAsset = true;
		GameObject bullet = make ("bullet");
		picture (bullet, 20, 20);
		bullet.AddComponent<Rigidbody2D> ();
		bullet.AddComponent<BulletScript> ();

		GameObject boom = make ("suicideBoom");
		boom.AddComponent<Renderer> ();
		ParticleSystem suicideBoom = boom.AddComponent<ParticleSystem> ();
		make ("sparks", boom).AddComponent<ParticleSystem> ();

		GameObject player = make ("Player");
		player.tag = "Player";
		picture (player, 60, 60);
		player.AddComponent<Rigidbody2D> ();
		PlayerScript ps = player.AddComponent<PlayerScript> ();
		ps.skelet = ui<MSprite> ("skelet", player).gameObject;
		GameObject pers = make ("pers", ps.skelet);
		pers.AddComponent<Animator> ();
		pers.SetActive (false);
		ps.arrPers = new GameObject[] { pers };
		ps.guns = ui<MAnimatedSprite> ("guns", ps.skelet, 0.2f, 0);
		ps.guns.gameObject.AddComponent<GunsScript> ();
		ps.guns.frames = new Sprite[9];
		for (int i = 0; i < 9; i++) ps.guns.frames[i] = art (60, 20);
		ps.guiContainer = ui<MSprite> ("guiContainer", player, 0, 0.8f).gameObject;
		ps.labelLive = label ("live", ps.guiContainer).gameObject;
		ps.createBulletPos = make ("bulletPos", player, 0.3f, 1f);
		ps.suicideBoom1 = suicideBoom;

		GameObject enemy = make ("Enemy");
		enemy.tag = "Enemy";
		picture (enemy, 60, 60);
		enemy.AddComponent<Rigidbody2D> ();
		EnemyScript es = enemy.AddComponent<EnemyScript> ();
		es.labelLive = label ("live", enemy, 0, 0.8f).gameObject;
		es.bullet = bullet;

		GameObject rain = make ("RainPart");
		picture (rain, 20, 40);
		rain.AddComponent<Rigidbody2D> ();
		rain.AddComponent<Animator> ();
		rain.AddComponent<RainPartController> ().boom = effect ("boom", rain).GetComponent<CFX_MyScript> ();
		Resources.assets["Components/RainPart"] = rain;

		GameObject labelDmg = make ("LabelDmg");
		labelDmg.AddComponent<tk2dTextMesh> ();
		labelDmg.AddComponent<Rigidbody2D> ().isKinematic = true;
		Resources.assets["Components/LabelDmg"] = labelDmg;
		Host.makingAsset = false;

		Game game = sceneCamera<Game> ();
		make ("UICamera");
		game.backs = new GameObject[] { make ("back") };
		game.backs[0].SetActive (false);
		GameObject windAS = make ("windAS");
		windAS.AddComponent<Animator> ();
		game.windAS = new GameObject[] { windAS };
		make ("selectArrow").AddComponent<Animator> ();
		game.labelTimer = label ("timerLabel", null, 0, 4);

		GameObject handler = make ("MHandler");
		handler.AddComponent<BoxCollider2D> ();
		handler.AddComponent<MouseHendler> ().bulletTMP = bullet;

		MSprite arrow = ui<MSprite> ("DirrectArrow", null, 100, 100, 200, 40);
		arrow.gameObject.AddComponent<BoxCollider2D> ();
		MSlider slider = arrow.gameObject.AddComponent<MSlider> ();
		slider.fill = picture (make ("fill", arrow.gameObject), 200, 40);
		make ("pointForScaleArrow", arrow.gameObject, 1, 0).AddComponent<arrowScale> ().arrow = arrow;

		ui<MButton> ("jumpButton", null, 7, -4);
		ui<MButton> ("PauseBtn", null, 7, 4);
		game.cameraBtn = ui<MButton> ("cameraBtn", null, -7, -4);
		game.podlojkaCamera = make ("podlojkaCamera");
		game.gunPodlojkaBtn = ui<MButton> ("gunPodlojkaBtn", null, -5, -4);
		PodlojkaGunsController guns = make ("podlojkaOrujie").AddComponent<PodlojkaGunsController> ();
		game.podlojkaGuns = guns.gameObject;
		guns.closeBtn = ui<MButton> ("closeBtn", game.podlojkaGuns, 4, 2);
		guns.RpgBullet = label ("RpgBullet", game.podlojkaGuns, -3, 0.5f);
		guns.granateBullet = label ("granateBullet", game.podlojkaGuns, -2, 0.5f);
		guns.avtomatBullet = label ("avtomatBullet", game.podlojkaGuns, 0, 0.5f);
		guns.kalashBullet = label ("kalashBullet", game.podlojkaGuns, 1, 0.5f);
		guns.TNTBullet = label ("TNTBullet", game.podlojkaGuns, 2, 0.5f);
		string[] weapons = { "gunRpg", "gunGranate", "gunPistol", "gunAvtomat", "gunKalash", "gunTnt", "gunSuicide", "weapon4" };
		game.gunsBtn = new GameObject[weapons.Length];
		for (int i = 0; i < weapons.Length; i++) {
			GameObject btn = ui<MButton> (weapons[i], game.podlojkaGuns, i - 3.5f, 0).gameObject;
			btn.tag = "ButtonGuns";
			btn.AddComponent<SelectGun> ().index = i;
			game.gunsBtn[i] = btn;
		}

		MPause pause = make ("pause").AddComponent<MPause> ();
		game.pause = pause.gameObject;
		pause.back = ui<MSprite> ("pauseBack", game.pause).gameObject;
		pause.textLabel = label ("pauseLabel", game.pause, 0, 2);
		ui<MButton> ("MenuButton", game.pause, -2, 0);
		ui<MButton> ("Resume", game.pause, 0, 0);
		ui<MButton> ("Replay", game.pause, 2, 0);

		MFinish finish = make ("finish").AddComponent<MFinish> ();
		game.finish = finish.gameObject;
		finish.back = ui<MSprite> ("finishBack", game.finish).gameObject;
		finish.label = label ("finishLabel", game.finish, 0, 2);
		finish.menuBtn = ui<MButton> ("MenuBtn", game.finish, -2, -2);
		finish.resumeBtn = ui<MButton> ("LevelsBtn", game.finish, 0, -2);
		finish.replayBtn = ui<MButton> ("ReplayBtn", game.finish, 2, -2);
		finish.stars = new GameObject[3];
		finish.starsFill = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			finish.stars[i] = make ("star" + (i + 1), game.finish, i - 1, 0.5f);
			effect ("effect", finish.stars[i]);
			finish.starsFill[i] = make ("starFill" + (i + 1), game.finish, i - 1, 0.5f);
			finish.starsFill[i].SetActive (false);
		}
		game.finish.SetActive (false);

		game.maps = new GameObject[16];
		for (int i = 0; i < 16; i++) {
			game.maps[i] = make ("map" + (i + 1));
			game.maps[i].SetActive (false);
		}

		GameObject terrain = make ("terrain");
		terrain.AddComponent<TerrainEditor2D> ();
		terrain.AddComponent<EdgeCollider2D> ().enabled = false;
		terrain.AddComponent<MyTestScrip> ();
		TerrainRandomScript random = terrain.AddComponent<TerrainRandomScript> ();
		random.worm = player;
		random.enemy = enemy;
		random.rightWaterTerrain = make ("water");

		make ("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial> ();
	}
}
