/*
 * These tests build small scenes by hand after start() and check the game's own controls: frame
 * playback, a slider's fill and drag, a ticking timer with pause and stop, and screen aligners
 * together with a scroll button. sprite() gives each control a sized sprite and a box collider
 * under the name "control", so that Host.MouseDown and Host.Click can find it by that name.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ControlTests {
	/// <summary>
	/// The sprite is width × 20 pixels with its pivot at the centre, and the collider gives pointer
	/// input something to hit.
	/// </summary>
	static GameObject sprite(int width = 100) {
		GameObject g = new GameObject("control");
		g.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(width, 20), new Rect(0, 0, width, 20), new Vector2(0.5f, 0.5f));
		g.AddComponent<BoxCollider2D>();
		return g;
	}

	[Fact]
	public void AnimatedSpritePlaysRangesAndSequencesAndCallsBackOnce() {
		start();
		var anim = sprite().AddComponent<MAnimatedSprite>();
		anim.frames = new Sprite[5];
		for (int i = 0; i < 5; i++) anim.frames[i] = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2());
		run("wait 0.02");
		anim.play(new[] { 5, 1 });
		run("wait 0.4");
		anim.play(2, 4);
		run("wait 0.1");
		// currentFrame counts from 1, so frame 3 shows frames[2].
		Assert.Equal(3, anim.currentFrame);
		Assert.Same(anim.frames[2], ((SpriteRenderer)anim.renderer).sprite);
		int calls = 0;
		anim.play(new[] { 5, 1 }, true, a => calls++);
		Assert.Equal(5, anim.currentFrame);
		run("wait 1");
		Assert.Equal(1, calls);
		Assert.False(anim.playing);
	}

	[Fact]
	public void SliderCropsItsFillToItsValueAndFollowsADrag() {
		start();
		GameObject g = sprite();
		var fill = sprite(200).GetComponent<SpriteRenderer>();
		g.SetActive(false);
		// The slider is added while its object is inactive and gets its fill before the object is
		// switched on.
		var slider = g.AddComponent<MSlider>();
		slider.fill = fill;
		g.SetActive(true);
		slider.value = 0.5f;
		// A value of 0.5 crops the 200-pixel fill to 100 pixels.
		Assert.Equal(100f, fill.sprite.rect.width);
		// 36 screen pixels are 50 sprite pixels at 720 pixels for 10 world units.
		Vector3 centre = Camera.main.WorldToScreenPoint(g.transform.position);
		Host.MouseDown("control", centre);
		Host.MouseDrag(centre + new Vector3(36, 0));
		// The drag adds 50 pixels to the fill's 200, so the value goes from 0.5 to 0.5 + 50 / 200
		// = 0.75 and the fill to 150 pixels.
		Assert.Equal(0.75f, slider.value, 3);
		Assert.Equal(150f, fill.sprite.rect.width, 3);
	}

	[Fact]
	public void TimerTicksItsCountAndHoldsItsTicksWhilePaused() {
		start();
		var timer = new GameObject("timer").AddComponent<Timer>();
		int ticks = 0;
		timer.timerHendler = t => ticks++;
		timer.newTimer(3, 0.5f);
		timer.start();
		run("wait 2");
		// Three ticks 0.5 seconds apart are all done well within the 2-second wait.
		Assert.Equal(3, ticks);
		timer.newTimer(2, 0.5f);
		timer.start();
		timer.pause();
		run("wait 1");
		// While paused for a second, the timer holds its ticks, so the count stays at 3.
		Assert.Equal(3, ticks);
		timer.start();
		run("wait 1.5");
		// After resuming, the two ticks of the new timer bring the count to 5.
		Assert.Equal(5, ticks);
		timer.stop();
		timer.start();
		run("wait 1.5");
		// Stop then start runs both ticks again, giving 7, so stopping resets the run instead of
		// ending it for good.
		Assert.Equal(7, ticks);
	}

	[Fact]
	public void AlignersFollowTheViewAndRightButtonShiftsItsContent() {
		start();
		var scroll = new GameObject("scroll").AddComponent<ScrollePosition>();
		scroll.setAligment(ScrollePosition.AligmentType.BOTTOM_RIGHT, new Vector2(-100, 100));
		// The view is 17.78 × 10 world units around the camera at 0, 0; 100 sprite pixels are 72 screen pixels.
		Assert.Equal(8.889f - 1f, scroll.transform.position.x, 2);
		Assert.Equal(-5f + 1f, scroll.transform.position.y, 2);
		var camera = new GameObject("cameraScroll").AddComponent<ScrollCameraPoistion>();
		camera.setAligment(ScrollCameraPoistion.AligmentType.LEFT);
		Assert.Equal(-8.889f, camera.transform.position.x, 2);

		var content = new GameObject("content").AddComponent<ScrollViewContent>();
		GameObject button = sprite();
		button.AddComponent<RightBtn>().scrollContent = content.gameObject;
		Host.Click("control");
		Assert.Equal(1.35f, content.transform.position.x, 3);
	}
}
