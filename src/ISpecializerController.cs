/// <summary>
/// Declares one delegate type per specializer event, plus a controller contract that exposes one
/// delegate per event; a caller fires an event by invoking the matching property, and Attach
/// connects the controller.
/// </summary>
public delegate void OnResetDelegate();
public delegate void OnSetNumberDelegate(int number);
public delegate void OnInitializeDelegate(int index, int max);
public delegate void OnSetAssignmentDelegate(int index);
public delegate void OnSetAnimationDelegate(int index);
public delegate void OnSetPlacementDelegate(int placement);

// 特化演出コントローラー
public interface ISpecializerController {
	OnResetDelegate OnReset { get; }
	OnSetNumberDelegate OnSetNumber { get; }
	OnInitializeDelegate OnInitialize { get; }
	OnSetAssignmentDelegate OnSetAssignment { get; }
	OnSetAnimationDelegate OnSetAnimation { get; }
	OnSetPlacementDelegate OnSetPlacement { get; }

	void Attach();
}
