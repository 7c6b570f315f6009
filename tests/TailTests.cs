/*
 * Tests for the tail components, built on a bone whose tip sits inside a sphere collider. The
 * managers must aim the bone out of the collider and, with ignorePass, keep a stored rotation, and
 * TailManager2 must write thorn weights to the Animator. Further tests cover gizmo colours,
 * TailSwing and the tail and thorn blend shapes.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TailTests : SceneTest {
	// A bone under Kumatyan, away from the origin, whose first child is its tip, with the Dancer00 under
	// the tip naming the rest pose; the collider stands right of the tip.
	static dynamic Bone(GameObject kumatyan, Type boneType, Type colliderType) {
		var go = Make("bone", kumatyan);
		var tip = Make("tip", go);
		tip.transform.localPosition = new Vector3(0, 0.5f, 0);
		Make("rest", tip, typeof(Dancer00)).GetComponent<Dancer00>().original = tip.transform;
		var collider = (TailCollider)Make("collider", kumatyan).AddComponent(colliderType);
		// The tip is at local (0, 0.5, 0) and the collider centre at (0.1, 0.6, 0), about 0.14
		// apart, well inside radius 0.3. The centre lies toward +x of the tip, so the tip is
		// pushed toward -x and the bone's up direction is expected to lean negative in x.
		collider.transform.localPosition = new Vector3(0.1f, 0.6f, 0);
		collider.radius = 0.3f;
		dynamic bone = go.AddComponent(boneType);
		(bone.child, bone.colliders, bone.stiffness, bone.drag) = (tip.transform, new[] { collider }, 0.4f, 0.2f);
		kumatyan.transform.localPosition = new Vector3(5, 0, 0);
		return bone;
	}

	[Fact]
	public void TailManagerAimsTheBonesOutOfCollidersAndKeepsTheStoredRotationWhenPassing() {
		var kumatyan = Make("Kumatyan", null, typeof(Animator), typeof(TailManager));
		TailBone bone = Bone(kumatyan, typeof(TailBone), typeof(TailCollider3));
		var manager = kumatyan.GetComponent<TailManager>();
		manager.tailBones = new[] { bone };
		kumatyan.SetActive(true);
		var animator = kumatyan.GetComponent<Animator>();

		PlayerLoop.Step(0.1f);
		Assert.True((bone.transform.rotation * Vector3.up).x < -0.001f);

		// Euler(30, 0, 0) turns up (0, 1, 0) into (0, 0.87, 0.5); the z check further down relies
		// on this.
		var stored = Quaternion.Euler(30, 0, 0);
		bone.localRotation = stored;
		animator.Play("dance05_0");
		PlayerLoop.Step(0.1f);
		animator.Play("dance00_0");
		PlayerLoop.Step(0.1f);
		animator.Play("idle");
		// With ignorePass set, the stored rotation is expected to stay untouched and to aim the
		// bone despite the collider; turning ignorePass off lets the next step overwrite it.
		manager.ignorePass = true;
		PlayerLoop.Step(0.1f);
		Assert.Equal(stored, bone.localRotation);
		Assert.True((bone.transform.rotation * Vector3.up).z > 0.001f);

		manager.ignorePass = false;
		PlayerLoop.Step(0.1f);
		Assert.NotEqual(stored, bone.localRotation);
	}

	[Fact]
	public void TailManager2SetsTheThornWeightsFromTheTip() {
		var kumatyan = Make("Kumatyan", null, typeof(Animator), typeof(TailManager2));
		TailBone2 bone = Bone(kumatyan, typeof(TailBone2), typeof(TailCollider2));
		kumatyan.GetComponent<TailManager2>().tailBones = new[] { bone };
		kumatyan.SetActive(true);
		var animator = kumatyan.GetComponent<Animator>();

		PlayerLoop.Step(0.1f);
		Assert.True((bone.transform.rotation * Vector3.up).x < -0.001f);
		Assert.Equal(0.0f, animator.GetFloat("TailThornsWeightX"));
		// Leaning toward -x is expected to give a zero +x weight and a negative-x weight below -1.
		Assert.True(animator.GetFloat("TailThornsWeightNegtiveX") < -1.0f);

		bone.localRotation = Quaternion.Euler(30, 0, 0);
		kumatyan.GetComponent<TailManager2>().ignorePass = true;
		PlayerLoop.Step(0.1f);
		// The stored 30 degree tilt leans the tip toward +z, so the Z weight must exceed 1.
		Assert.True(animator.GetFloat("TailThornsWeightZ") > 1.0f);
	}

	[Fact]
	public void CollidersDrawTheirGizmosInTheirOwnColours() {
		var output = new StringWriter();
		var console = Console.Out;
		// The gizmo drawing is expected to write to Console, so the output is captured, and
		// finally restores the console even if drawing throws.
		Console.SetOut(output);
		try {
			foreach (var type in new[] { typeof(TailCollider), typeof(TailCollider2), typeof(TailCollider3) }) {
				var collider = (TailCollider)Make("collider", null).AddComponent(type);
				collider.radius = 0.5f;
				collider.gameObject.SendMessage("OnDrawGizmosSelected");
			}
		} finally {
			Console.SetOut(console);
		}

		// Each collider writes one line, in the order drawn: yellow, green, blue, and the last
		// line ends with its radius of 0.5.
		var lines = output.ToString().Split('\n');
		Assert.Contains(Color.yellow.ToString(), lines[0]);
		Assert.Contains(Color.green.ToString(), lines[1]);
		Assert.Contains(Color.blue.ToString(), lines[2]);
		Assert.EndsWith(" 0.5", lines[2]);
	}

	[Fact]
	public void TailSwingSwingsTheStoredRotationWhileAPartIsWornOutsideDance05AndDance00() {
		var go = Make("bone", null, typeof(Animator), typeof(Appearance), typeof(TailSwing));
		Make("tip", go);
		// No part counts as worn while both itemIDs stay at their default 0; setting
		// parts[1].itemID to 1 starts the swing, which is expected to reach the amplitude 0.1.
		var parts = new[] { new AppearanceParts { category = 0x20, part = 0x2 }, new AppearanceParts { category = 0x11, part = 0x3 } };
		go.GetComponent<Appearance>().parts = parts;
		var swing = go.GetComponent<TailSwing>();
		(swing.amplitude, swing.speedMin, swing.speedMax) = (0.1f, 1.0f, 1.0f);
		go.SetActive(true);
		var bone = go.GetComponent<TailBone>();

		PlayerLoop.Step(0.25f);
		Assert.Equal(0.0f, bone.localRotation.x);
		parts[1].itemID = 1;
		PlayerLoop.Step(0.25f);
		Assert.Equal(0.1f, bone.localRotation.x, 4);
		go.GetComponent<Animator>().Play("dance05");
		PlayerLoop.Step(0.125f);
		// Under dance05, the value is expected to hold at 0.1 instead of swinging on.
		Assert.Equal(0.1f, bone.localRotation.x, 4);
	}

	[Fact]
	public void TailBlendShapeFollowsTheTargetRotationOverGround() {
		var mesh = Make("mesh", null, typeof(SkinnedMeshRenderer), typeof(TailBlendShape));
		var shape = mesh.GetComponent<TailBlendShape>();
		(shape.target, shape.index, shape.ratio, shape.ground) = (Make("target", mesh).transform, 2, 10.0f, 0.02f);
		shape.meshRenderer = mesh.GetComponent<SkinnedMeshRenderer>();
		mesh.SetActive(true);

		// Weight 30 is expected for a raw x of 0.05, and zero for 0.01, which is below ground
		// 0.02; neither quaternion is normalised.
		shape.target.localRotation = new Quaternion(0.05f, 0, 0, 1);
		PlayerLoop.Step(0.1f);
		Assert.Equal(30.0f, shape.meshRenderer.GetBlendShapeWeight(2), 3);
		shape.target.localRotation = new Quaternion(0.01f, 0, 0, 1);
		PlayerLoop.Step(0.1f);
		Assert.Equal(0.0f, shape.meshRenderer.GetBlendShapeWeight(2));
	}

	[Fact]
	public void ThornBlendShapesRiseToMaxThenFallToMinAndTurnTheTarget() {
		var mesh = Make("mesh", null, typeof(SkinnedMeshRenderer), typeof(TailThornsBlendShape));
		var thorns = mesh.GetComponent<TailThornsBlendShape>();
		thorns.meshRenderer = mesh.GetComponent<SkinnedMeshRenderer>();
		(thorns.indices, thorns.acceleration, thorns.deceleration) = (new[] { 0, 1 }, 10.0f, 10.0f);
		(thorns.min, thorns.max, thorns.intervalMin, thorns.intervalMax) = (10.0f, 100.0f, 0.5f, 1.0f);
		(thorns.rotationTarget, thorns.rotationSpeed) = (Make("target", mesh).transform, 1.0f);
		mesh.SetActive(true);

		PlayerLoop.Step(0.05f);
		Assert.Equal(55.0f, thorns.meshRenderer.GetBlendShapeWeight(0), 3);
		Assert.Equal(100.0f, thorns.meshRenderer.GetBlendShapeWeight(1), 3);
		// The expected angles match a running sum of the first weight × step × rotationSpeed 1: 55
		// × 0.05 = 2.75 here, then 2.75 + 100 × 0.05 + 10 × 0.1 = 8.75.
		Assert.Equal(2.75f, thorns.rotationTarget.localEulerAngles.x, 3);
		PlayerLoop.Step(0.05f);
		Assert.Equal(100.0f, thorns.meshRenderer.GetBlendShapeWeight(0), 3);
		Assert.Equal(55.0f, thorns.meshRenderer.GetBlendShapeWeight(1), 3);
		PlayerLoop.Step(0.1f);
		Assert.Equal(10.0f, thorns.meshRenderer.GetBlendShapeWeight(0), 3);
		Assert.Equal(8.75f, thorns.rotationTarget.localEulerAngles.x, 3);
	}
}
