/*
 * Checks three scene utilities by building objects, stepping the simulated frame loop and reading
 * transforms or bounds back: an orbital rotation that turns an object in place until its
 * animator's state is 4, a bounds reader fed by two renderers, and a SetY extension.
 */
using UnityEngine;
using Xunit;

public class UtilityTests : SceneTest {
	[Fact]
	public void OrbitalRotationSpinsInPlaceUntilState4() {
		var dancer = Make("dancer", null, typeof(Animator), typeof(OrbitalRotation));
		dancer.transform.localPosition = new Vector3(1, 0, 0);
		dancer.SetActive(true);

		// Half a second yields 45 degrees of yaw, a rate of 90 degrees per second, while the world
		// position stays at its local start.
		PlayerLoop.Step(0.5f);
		Near(new Vector3(1, 0, 0), dancer.transform.position);
		Assert.Equal(45.0f, dancer.transform.rotation.eulerAngles.y, 3);
		dancer.GetComponent<Animator>().SetInteger("state", 4);
		// With state 4 set, another half second leaves the yaw at 45.
		PlayerLoop.Step(0.5f);
		Assert.Equal(45.0f, dancer.transform.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void TestBoundsReadsBothRenderersBounds() {
		var a = Make("Bounds A 0", null, typeof(MeshRenderer));
		// The offset and scale give a bounds that differ from b's, so reading the two renderers
		// swapped would fail.
		a.transform.localPosition = new Vector3(1, 2, 3);
		a.transform.localScale = new Vector3(2, 2, 2);
		var b = Make("Bounds B 0", null, typeof(MeshRenderer));
		var test = Make("TestBounds", null, typeof(TestBounds));
		foreach (var root in new[] { a, b, test }) {
			root.SetActive(true);
		}

		PlayerLoop.Step(0.1f);
		Assert.Equal(a.GetComponent<Renderer>().bounds, test.GetComponent<TestBounds>().boundsA);
		Assert.Equal(b.GetComponent<Renderer>().bounds, test.GetComponent<TestBounds>().boundsB);
	}

	[Fact]
	public void SetYChangesOnlyTheLocalY() {
		var parent = Make("parent", null);
		var child = Make("child", parent);
		parent.transform.localPosition = new Vector3(0, 10, 0);
		child.transform.localPosition = new Vector3(1, 2, 3);

		// The parent's Y of 10 shows SetY works in local space: only localPosition is checked, and
		// x and z keep their values.
		child.transform.SetY(5);
		Near(new Vector3(1, 5, 3), child.transform.localPosition);
	}
}
