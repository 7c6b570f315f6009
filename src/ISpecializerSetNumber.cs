/// <summary>
/// A contract for a specializer that receives a number through OnSetNumber.
/// </summary>
public interface ISpecializerSetNumber {
	void OnSetNumber(int number);
}
