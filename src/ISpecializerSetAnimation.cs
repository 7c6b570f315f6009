/// <summary>
/// A contract for a specializer that receives an animation index through OnSetAnimation.
/// </summary>
public interface ISpecializerSetAnimation {
	void OnSetAnimation(int index);
}
