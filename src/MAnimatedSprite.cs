/// <summary>
/// Flips a sprite renderer through an array of frames at fps frames per second, either over a
/// 1-based inclusive range or along a list of 1-based frame numbers. Start begins playback from the
/// inspector fields. Update derives the frame from elapsed time and hands it to showCurrentFrame. A
/// once run ends through completeOnce, which invokes the stored callback a single time. Callers use
/// 1-based frame numbers, while _current is a 0-based index.
/// </summary>
public class MAnimatedSprite : MSprite {
  public delegate void Func(MAnimatedSprite target);
  public float fps = 12;
  public UnityEngine.Sprite[] frames;
  public int firstFrame = -1, lastFrame = -1;
  public int[] framesSequence;
  public bool once;

  UnityEngine.SpriteRenderer sr;
  public bool playing, paused;
  Func _complete;
  int _current, _startFrame, _endFrame, _framesTotal;
  UnityEngine.Sprite _currentFrame;
  float time;
  int[] sequence;

  protected virtual void Start() {
    sr = renderer as UnityEngine.SpriteRenderer;
    _current = 0;
    if (framesSequence.Length > 0) play(framesSequence, once);
    else if (firstFrame != -1 && lastFrame != -1) play(firstFrame, lastFrame, once);
  }
  protected virtual void Update() {
    if (paused || !playing)return;
    time += UnityEngine.Time.deltaTime;
    if (sequence != null) {
      // The frame comes from total elapsed time rather than a per-Update count, so slow updates
      // skip frames. At fps 12 and 0.5 s the index is 6, then wrapped by the sequence length.
      var index = ((int)(time * fps));
      if (sequence.Length > 0) index %= sequence.Length;

      if (_current != sequence[index] - 1) {
        // A once run ends when the frame changes while the last sequence entry is showing. An
        // entry outside 1..frames.Length also ends the sequence.
        if ((_current == sequence[sequence.Length - 1] - 1 && once)
          || sequence[index] < 1 || sequence[index] > frames.Length) {
          sequence = null;
          completeOnce();
          return;
        }
        _current = sequence[index] - 1;
      }
    } else {
      var frameTime = ((int)(time * fps));
      // With frames 1 to 4 (indices 0 to 3) at fps 12, time 0.35 gives 4, which wraps to 0. That
      // step away from _endFrame is what ends a once run.
      frameTime %= (_endFrame - _startFrame + 1);

      if (_current != _startFrame + frameTime) {
        if (_current == _endFrame && once) {
          completeOnce();
          return;
        }
        _current = _startFrame + frameTime;
      }
    }

    showCurrentFrame();
  }

  public int currentFrame { get { return _current + 1; } }
  public int framesTotal { get { return frames.Length; } }

  public void play(int startFrame = 1, int endFrame = -1, bool once = false, Func complete = null) {
    stop();
    sequence = null;
    time = 0;
    _startFrame = startFrame - 1;
    // An endFrame of zero or less means the last frame.
    _endFrame   = endFrame > 0 ? endFrame - 1 : frames.Length - 1;
    this.once   = once;
    if (once) _complete = complete;
    _current    = _startFrame;
    showCurrentFrame();
    playing     = true;
  }

  public void play(int[] frames, bool once = false, Func complete = null) {
    stop();
    sequence = frames;
    if (sequence == null || sequence.Length == 0) return;
    if (sequence[0] < 1 || sequence[0] > this.frames.Length) return;
    _current = sequence[0] - 1;
    // The range play clears sequence, so it is set again after it and Update follows the sequence.
    play(_current + 1, -1, once, complete);
    sequence = frames;
  }

  public void stop(bool complete = false) {
    playing = false;
    if (complete)completeOnce();
  }

  public void reset() {
    gotoAndStop(1);
  }

  public void gotoAndStop(int frame) {
    // Clamps frame - 1 into the array: with 10 frames, 0 gives index 0 and 99 gives index 9.
    _current = UnityEngine.Mathf.Max(UnityEngine.Mathf.Min(frames.Length - 1, frame - 1), 0);
    showCurrentFrame();
  }

  void completeOnce() {
    playing = false;
    if (_complete != null) {
      // The callback is cleared before it runs, so a once play call made inside it can store a new
      // one.
      var complete = _complete;
      _complete = null;
      complete(this);
    }
  }
  void showCurrentFrame() {
    if (frames == null || frames.Length == 0)return;
    if (_currentFrame == frames[_current])return;
    _currentFrame = frames[_current];
    if(sr != null) sr.sprite = _currentFrame;
  }

  public void dispose() {
    frames = null;
    sequence = null;
    Destroy(this.gameObject);
  }

  public void pause() {
    paused = true;
  }

  public void resume() {
    paused = false;
  }
}
