/// <summary>
/// A contract for a specializer that is told, on initialisation, its index out of max.
/// </summary>
public interface ISpecializerInitialize {
	void OnInitialize(int index, int max);
}
