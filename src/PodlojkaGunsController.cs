/*
 * Drives the weapon panel. Its close button hides the panel, each of the five ammo counts in the
 * shared profile is raised to at least 1 on start, and Update shows the counts as "x" labels.
 */
using UnityEngine;

public class PodlojkaGunsController : MonoBehaviour {
	public MButton closeBtn;
	public tk2dTextMesh RpgBullet;
	public tk2dTextMesh TNTBullet;
	public tk2dTextMesh granateBullet;
	
	public tk2dTextMesh kalashBullet;
	public tk2dTextMesh avtomatBullet;

	void Start () {
		// Either branch installs the same close handler; the check only tests for a Camera on this
		// object.
		if(camera)
		{

			initBtn();
		}else
		{
			closeBtn.onClick = (MButton a)=>
			{
				gameObject.SetActive(false);
				
			};
		}
		if(MApplication.instance.profile.bulletRpg<1)MApplication.instance.profile.bulletRpg=1;
		if(MApplication.instance.profile.bulletTnt<1)MApplication.instance.profile.bulletTnt=1;
		if(MApplication.instance.profile.bulletGranade<1)MApplication.instance.profile.bulletGranade=1;
		if(MApplication.instance.profile.bulletAvtomat<1)MApplication.instance.profile.bulletAvtomat=1;
		if(MApplication.instance.profile.bulletKalash<1)MApplication.instance.profile.bulletKalash=1;
		
	}

	void initBtn()
	{
		closeBtn.onClick = (MButton a)=>
		{
			gameObject.SetActive(false);
			
		};
	}

	// Update is called once per frame
	void Update () {

		// This is skipped while game time is frozen, for example by the finish popup, so the
		// labels keep their last values.
		if(Time.timeScale!=0)
		{
			RpgBullet.text = "x"+MApplication.instance.profile.bulletRpg.ToString();
			granateBullet.text = "x"+MApplication.instance.profile.bulletGranade.ToString();
			TNTBullet.text = "x"+MApplication.instance.profile.bulletTnt.ToString();
			
			kalashBullet.text = "x"+MApplication.instance.profile.bulletKalash.ToString();
			avtomatBullet.text = "x"+MApplication.instance.profile.bulletAvtomat.ToString();

		}
	}
}
