/*
 * Shop scene: on entry it raises every ammo count to at least 1, wires buy buttons that spend
 * gold, and Update redraws the counts every frame.
 */
using UnityEngine;

public class Shop : MScene {
	public tk2dTextMesh RpgBullet;
	public tk2dTextMesh TNTBullet;
	public tk2dTextMesh granateBullet;
	public tk2dTextMesh kalashBullet;
	public tk2dTextMesh avtomatBullet;
	public tk2dTextMesh GoldCount;
	

	public MButton buyRpgBtn ;
	public MButton buyGranateBtn ;
	public MButton buyAvtomatBtn ;
	public MButton buyKalashBtn ;
	public MButton buyTntBtn ;


    protected override void InitGui () {

		base.InitGui ();
		getButton ("BackBtn").onClick = delegate(MButton target) {
			Application.LoadLevel ("Levels");			
		};
		getButton ("BackBtn").onDown = delegate(MButton target) {};
        // Each ammo type starts at 1 or more, whatever the profile held.
        if (MApplication.instance.profile.bulletRpg < 1) {
            MApplication.instance.profile.bulletRpg = 1;
        }if (MApplication.instance.profile.bulletTnt < 1) {
            MApplication.instance.profile.bulletTnt = 1;
        }if (MApplication.instance.profile.bulletGranade < 1) {
            MApplication.instance.profile.bulletGranade = 1;
        }if (MApplication.instance.profile.bulletAvtomat < 1) {
            MApplication.instance.profile.bulletAvtomat = 1;
        }if (MApplication.instance.profile.bulletKalash < 1){
            MApplication.instance.profile.bulletKalash = 1;
        }
        initBtn();
        Game.screenShoote();

    }
    

    /// <summary>
    /// Prices: RPG 10, grenade 15, Avtomat 2, Kalash 3, TNT 30. A click with too little gold does
    /// nothing; with 12 gold, one RPG leaves 2 and a second click fails.
    /// </summary>
    private void initBtn() {
        buyRpgBtn.onClick = delegate(MButton target)
        {
            if (MApplication.instance.profile.gold >= 10) {
                MApplication.instance.profile.gold -= 10;
                MApplication.instance.profile.bulletRpg++;
            }
        };
        buyGranateBtn.onClick = delegate (MButton target)  {
            if (MApplication.instance.profile.gold >= 15) {
                MApplication.instance.profile.gold -= 15;
                MApplication.instance.profile.bulletGranade++;
            }
        };
        buyAvtomatBtn.onClick = delegate (MButton target)
        {
            if (MApplication.instance.profile.gold >= 2) {
                MApplication.instance.profile.gold -= 2;
                MApplication.instance.profile.bulletAvtomat++;
            }
        };
        buyKalashBtn.onClick = delegate (MButton target)
        {
            if (MApplication.instance.profile.gold >= 3)
            {
                MApplication.instance.profile.gold -= 3;
                MApplication.instance.profile.bulletKalash++;
            }
        };
        buyTntBtn.onClick = delegate (MButton target)
        {
            if (MApplication.instance.profile.gold >= 30)
            {
                MApplication.instance.profile.gold -= 30;
                MApplication.instance.profile.bulletTnt++;
            }
        };
    }

    /// <summary>
    /// The labels are rebuilt every frame, so a purchase shows on the next frame without extra
    /// refresh code.
    /// </summary>
    void Update() {
        GoldCount.text = "x" + MApplication.instance.profile.gold;
        RpgBullet.text = "x" + MApplication.instance.profile.bulletRpg;
        granateBullet.text = "x" + MApplication.instance.profile.bulletGranade;
        TNTBullet.text = "x" + MApplication.instance.profile.bulletTnt;
        kalashBullet.text = "x" + MApplication.instance.profile.bulletKalash;
        avtomatBullet.text = "x" + MApplication.instance.profile.bulletAvtomat;

    }
	
	protected override void OnBackClick () {
		base.OnBackClick ();
		Application.LoadLevel ("Levels");
	}
}
