/*
 * Tests for touch handling. PlatformController reads the stub Input each frame, and
 * TouchSpriteController is expected to place the marker where the ray from touchCamera hits,
 * colour it, and send Tap to a touchable object. xUnit creates a new instance for every test, so
 * the constructor builds a fresh scene each time.
 */
using UnityEngine;
using Xunit;

public class TouchTests : SceneTest {
	class TapCounter : MonoBehaviour {
		public int taps;

		void Tap() {
			++taps;
		}
	}

	TouchSpriteController sprite;
	GameObject marker;
	TapCounter target;
	TapCounter parentTarget;

	// The camera at (0, 0, -10) looks down +z over 200 x 200 pixels at field of view 90, so pixel
	// (120, 100) sees (2, 0, 0). A tappable object stands at the origin, a tappable parent with a plain
	// collider child at (2, 0, 0), and a large sphere below them, a root of its own, is the floor.
	public TouchTests() {
		var camera = Make("Camera", null, typeof(Camera)).GetComponent<Camera>();
		camera.transform.localPosition = new Vector3(0, 0, -10);
		(camera.fieldOfView, camera.pixelWidth, camera.pixelHeight) = (90.0f, 200, 200);
		var floor = Make("floor", null, typeof(SphereCollider));
		floor.transform.localPosition = new Vector3(0, -1001, 0);
		floor.GetComponent<SphereCollider>().radius = 1000.0f;
		target = Make("target", null, typeof(TouchGameObject), typeof(TapCounter), typeof(SphereCollider)).GetComponent<TapCounter>();
		var parent = Make("parent", null, typeof(TouchGameObject), typeof(TapCounter));
		Make("part", parent, typeof(SphereCollider));
		parent.transform.localPosition = new Vector3(2, 0, 0);
		parentTarget = parent.GetComponent<TapCounter>();
		var platform = Make("PlatformController", null, typeof(PlatformController)).GetComponent<PlatformController>();
		marker = Make("marker", floor, typeof(Animator), typeof(MeshRenderer), typeof(TouchSpriteController));
		marker.GetComponent<MeshRenderer>().sharedMaterial = new Material();
		sprite = marker.GetComponent<TouchSpriteController>();
		(platform.touchCamera, platform.touchSprite) = (camera, sprite);
		foreach (var root in new[] { camera.gameObject, floor, target.gameObject, parent, platform.gameObject }) {
			root.SetActive(true);
		}
	}

	[Fact]
	public void MarkerFollowsThePointerAndATapReachesTheObject() {
		// A frame before the platform's first Touch.
		var platform = GameObject.Find("PlatformController").GetComponent<PlatformController>();
		// Disabling the platform for one frame shows that the marker's y rotation of 90 is set
		// without any Touch.
		platform.enabled = false;
		PlayerLoop.Step(0.1f);
		Assert.Equal(90.0f, marker.transform.localRotation.eulerAngles.y, 3);
		platform.enabled = true;

		Input.mousePosition = new Vector3(100, 100, 0);
		Input.mouseHeld[0] = true;
		PlayerLoop.Step(0.1f);
		Assert.Equal(Color.red, marker.GetComponent<MeshRenderer>().sharedMaterial.color);
		// Pixel (100, 100) is the screen centre, so the ray runs along +z to the target at the
		// origin; the marker is expected at z -0.51, in front of the target toward the camera.
		Near(new Vector3(0, 0, -0.51f), marker.transform.position);
		// Holding the button over a tappable object turns the marker red and sends exactly one
		// Tap.
		Assert.Equal(1, target.taps);
		Assert.True(marker.GetComponent<Animator>().GetBool("isTap"));
		Assert.Equal(90.0f, marker.transform.localRotation.eulerAngles.y, 3);

		Input.mouseHeld[0] = false;
		Input.mousePosition = new Vector3(100, 50, 0);
		PlayerLoop.Step(0.1f);
		Assert.Equal(Color.green, marker.GetComponent<MeshRenderer>().sharedMaterial.color);
		// Pixel y 50 aims below the target, at the floor, whose top is at -1001 + 1000 = -1; the
		// hit lies about there.
		Assert.Equal(-1.0f, marker.transform.position.y, 1);
		Assert.False(marker.GetComponent<Animator>().GetBool("isTap"));
		// After release, the marker goes green and no further Tap is sent.
		Assert.Equal(1, target.taps);
	}

	[Fact]
	public void ParentTakesTheTapOnceUntilTheNextUpdate() {
		Input.mousePosition = new Vector3(120, 100, 0);
		Input.mouseHeld[0] = true;
		PlayerLoop.Step(0.1f);
		Assert.Equal(Color.green, marker.GetComponent<MeshRenderer>().sharedMaterial.color);
		// The hit collider belongs to the child part, yet the Tap reaches parent's
		// TouchGameObject, while the marker stays green.
		Assert.Equal(1, parentTarget.taps);

		sprite.Touch(true, true, Input.mousePosition);
		sprite.Touch(true, true, Input.mousePosition);
		// Two direct Touch calls without a Step add only one tap, and the next Step lets one more
		// through.
		Assert.Equal(2, parentTarget.taps);
		PlayerLoop.Step(0.1f);
		sprite.Touch(true, true, Input.mousePosition);
		Assert.Equal(3, parentTarget.taps);
	}
}
