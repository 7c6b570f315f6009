/// <summary>
/// A contract for a specializer that receives a placement value through OnSetPlacement.
/// </summary>
public interface ISpecializerSetPlacement {
	void OnSetPlacement(int placement);
}
