/// <summary>
/// A contract for a specializer that receives an assignment index through OnSetAssignment.
/// </summary>
public interface ISpecializerSetAssignment {
	void OnSetAssignment(int index);
}
