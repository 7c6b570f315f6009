/*
 * In Awake, gathers every ISpecializer component on the same GameObject and chains each one's
 * handlers into six multicast delegates, one for each optional interface. Each delegate starts
 * with a static do-nothing method, so calling it is safe even when no component takes part. The
 * delegates are shown through read-only properties and copied into static slots by Attach, so the
 * controller that attached last owns those slots. Detach, run on OnDisable, clears only the slots
 * that still hold this controller's delegates. SpecializerControllerEmpty is a ready-made instance
 * whose properties are never assigned.
 */
using UnityEngine;

// 特化演出コントローラー
public partial class SpecializerController : MonoBehaviour, ISpecializerController {
	/// <summary>
	/// Per-instance chains built in Awake; Detach compares the static slots against these.
	/// </summary>
	OnResetDelegate resetHandlers;
	OnSetNumberDelegate setNumberHandlers;
	OnInitializeDelegate initializeHandlers;
	OnSetAssignmentDelegate setAssignmentHandlers;
	OnSetAnimationDelegate setAnimationHandlers;
	OnSetPlacementDelegate setPlacementHandlers;

	/// <summary>
	/// Static, so these slots are shared by every SpecializerController, and each Attach overwrites
	/// what an earlier one stored.
	/// </summary>
	static OnResetDelegate attachedReset;
	static OnSetNumberDelegate attachedSetNumber;
	static OnInitializeDelegate attachedInitialize;
	static OnSetAssignmentDelegate attachedSetAssignment;
	static OnSetAnimationDelegate attachedSetAnimation;
	static OnSetPlacementDelegate attachedSetPlacement;

	public OnResetDelegate OnReset { private set; get; }
	public OnSetNumberDelegate OnSetNumber { private set; get; }
	public OnInitializeDelegate OnInitialize { private set; get; }
	public OnSetAssignmentDelegate OnSetAssignment { private set; get; }
	public OnSetAnimationDelegate OnSetAnimation { private set; get; }
	public OnSetPlacementDelegate OnSetPlacement { private set; get; }

	void OnDisable() {
		Detach();
	}

	void Awake() {
		// Starting each chain with a no-op means += always builds on a non-null delegate. A
		// GameObject with no specializers still gets delegates that can be called.
		resetHandlers = new OnResetDelegate(ResetNothing);
		setNumberHandlers = new OnSetNumberDelegate(SetNumberNothing);
		initializeHandlers = new OnInitializeDelegate(InitializeNothing);
		setAssignmentHandlers = new OnSetAssignmentDelegate(SetAssignmentNothing);
		setAnimationHandlers = new OnSetAnimationDelegate(SetAnimationNothing);
		setPlacementHandlers = new OnSetPlacementDelegate(SetPlacementNothing);
		// Handlers run in the order GetComponents returns the components, after the no-op that
		// comes first.
		var behaviours = GetComponents<MonoBehaviour>();
		System.Array.ForEach(behaviours, a => {
			// Components that implement only a sub-interface such as ISpecializerSetNumber,
			// without ISpecializer, are skipped entirely.
			if (a is ISpecializer) {
				if (a is ISpecializerInitialize) {
					initializeHandlers += (a as ISpecializerInitialize).OnInitialize;
				}
				if (a is ISpecializerSetPlacement) {
					setPlacementHandlers += (a as ISpecializerSetPlacement).OnSetPlacement;
				}
				if (a is ISpecializerSetNumber) {
					setNumberHandlers += (a as ISpecializerSetNumber).OnSetNumber;
				}
				if (a is ISpecializerSetAssignment) {
					setAssignmentHandlers += (a as ISpecializerSetAssignment).OnSetAssignment;
				}
				if (a is ISpecializerSetAnimation) {
					setAnimationHandlers += (a as ISpecializerSetAnimation).OnSetAnimation;
				}
				// Every ISpecializer adds its OnReset, whichever of the optional interfaces it
				// also implements.
				resetHandlers += (a as ISpecializer).OnReset;
			}
		});
		// Delegates are immutable, so each property holds the same chain as its field, and that is
		// what lets Detach match them.
		OnReset = resetHandlers;
		OnSetNumber = setNumberHandlers;
		OnInitialize = initializeHandlers;
		OnSetAssignment = setAssignmentHandlers;
		OnSetAnimation = setAnimationHandlers;
		OnSetPlacement = setPlacementHandlers;
		// Attaching at the end of Awake makes the most recently woken controller the one the
		// static slots point to.
		Attach();
	}

	public void Attach() {
		attachedReset = OnReset;
		attachedSetNumber = OnSetNumber;
		attachedInitialize = OnInitialize;
		attachedSetAssignment = OnSetAssignment;
		attachedSetAnimation = OnSetAnimation;
		attachedSetPlacement = OnSetPlacement;
	}

	public void Detach() {
		// Delegate equality compares invocation lists. When another controller has attached since,
		// its chain differs, so disabling this one leaves that controller's slots alone.
		if (attachedReset == resetHandlers) {
			attachedReset = null;
		}

		if (attachedSetNumber == setNumberHandlers) {
			attachedSetNumber = null;
		}

		if (attachedInitialize == initializeHandlers) {
			attachedInitialize = null;
		}

		if (attachedSetAssignment == setAssignmentHandlers) {
			attachedSetAssignment = null;
		}

		if (attachedSetAnimation == setAnimationHandlers) {
			attachedSetAnimation = null;
		}

		if (attachedSetPlacement == setPlacementHandlers) {
			attachedSetPlacement = null;
		}
	}

	/// <summary>
	/// These empty bodies are the seeds for the chains built in Awake.
	/// </summary>
	static void ResetNothing() {
	}

	static void InitializeNothing(int a, int b) {
	}

	static void SetNumberNothing(int a) {
	}

	static void SetAssignmentNothing(int a) {
	}

	static void SetAnimationNothing(int a) {
	}

	static void SetPlacementNothing(int a) {
	}
}

// 特化演出コントローラー
public class SpecializerControllerEmpty : ISpecializerController {
	/// <summary>
	/// The static field initializer runs before this constructor body, so instance ends up holding
	/// the new object, not null.
	/// </summary>
	static SpecializerControllerEmpty() { instance = new SpecializerControllerEmpty(); }
	public static SpecializerControllerEmpty instance = null;

	OnResetDelegate resetHandlers;
	OnSetNumberDelegate setNumberHandlers;
	OnInitializeDelegate initializeHandlers;
	OnSetAssignmentDelegate setAssignmentHandlers;
	OnSetAnimationDelegate setAnimationHandlers;
	OnSetPlacementDelegate setPlacementHandlers;

	/// <summary>
	/// These static slots belong to this class only and are separate from those of
	/// SpecializerController.
	/// </summary>
	static OnResetDelegate attachedReset;
	static OnSetNumberDelegate attachedSetNumber;
	static OnInitializeDelegate attachedInitialize;
	static OnSetAssignmentDelegate attachedSetAssignment;
	static OnSetAnimationDelegate attachedSetAnimation;
	static OnSetPlacementDelegate attachedSetPlacement;

	/// <summary>
	/// Nothing in this class assigns these properties, so they stay null, and Attach copies nulls
	/// into the slots.
	/// </summary>
	public OnResetDelegate OnReset { private set; get; }
	public OnSetNumberDelegate OnSetNumber { private set; get; }
	public OnInitializeDelegate OnInitialize { private set; get; }
	public OnSetAssignmentDelegate OnSetAssignment { private set; get; }
	public OnSetAnimationDelegate OnSetAnimation { private set; get; }
	public OnSetPlacementDelegate OnSetPlacement { private set; get; }

	public void Attach() {
		attachedReset = OnReset;
		attachedSetNumber = OnSetNumber;
		attachedInitialize = OnInitialize;
		attachedSetAssignment = OnSetAssignment;
		attachedSetAnimation = OnSetAnimation;
		attachedSetPlacement = OnSetPlacement;
	}

	static void ResetNothing() {
	}

	static void InitializeNothing(int a, int b) {
	}
}
