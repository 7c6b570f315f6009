/// <summary>
/// A contract for a specializer that can be reset through OnReset.
/// </summary>
public interface ISpecializer {
	void OnReset();
}
