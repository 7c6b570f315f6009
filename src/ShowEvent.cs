/// <summary>
/// A serializable show event with a delay and a trigger flag; the tests expect the flag to be set
/// once the delay has passed.
/// </summary>
[System.Serializable]
public class ShowEvent {
	public float delay;
	public bool trigger;
}
