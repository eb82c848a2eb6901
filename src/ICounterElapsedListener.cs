/// <summary>
/// Hears a Counter whose countdown has run out; that counter is passed in.
/// </summary>
public interface ICounterElapsedListener
{
	void OnTimerElapsed(Counter counter);
}
