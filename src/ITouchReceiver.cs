/// <summary>
/// A component that hears the touches of the Touchable on its object.
/// </summary>
public interface ITouchReceiver
{
	void TouchUpdate(Touchable touchable);
	void OnTouchUp(Touchable touchable);
	void SwipBy(Touchable touchable);
}
