/// <summary>
/// Calls timerHendler every timeSec seconds, up to count times, through a chain of coroutines in
/// which each tick schedules the next. newTimer must set count and interval before start.
/// </summary>
public class Timer : UnityEngine.MonoBehaviour {
  private int counter;
  public delegate void Func(Timer target);
  public Func timerHendler;
  private bool _pause;
  private int count;
  private float timeSec;

  public  Timer () {

  }
  public void newTimer(int _count, float _timeSec) {
    counter          = 0;
    count            = _count;
    timeSec          = _timeSec;
  }
  public void start() {
    if (counter < count) StartCoroutine(tick(count, timeSec));
  }
  public void stop() {
    StopAllCoroutines();
    counter = 0;
    _pause = false;
  }

  System.Collections.IEnumerator tick(int count, float timeSec) {
    counter ++;
    yield return new UnityEngine.WaitForSeconds(timeSec);
    if (!_pause) {
      timerHendler(this);
      if (counter < count) StartCoroutine(tick(count, timeSec));
    } else {
      // A pause takes back the pending tick and ends the chain. With count 3 and a pause during
      // the second wait, a later start runs ticks 2 and 3.
      counter --;
      _pause = false;
    }
  }

  public void pause() {
    _pause = true;
  }
}
