using UnityEngine;

/// <summary>
/// Transformのユーティリティメソッド群
/// </summary>
public static class TransformUtility {
	/// <summary>
	/// ローカル座標のYを設定する
	/// </summary>
	/// <param name="transform">Transform</param>
	/// <param name="y">Y座標</param>
	public static void SetY(this Transform transform, float y) {
		// Only local y changes; local (1, 2, 3) with y 5 becomes (1, 5, 3).
		var wk = transform.localPosition;
		wk.y = y;
		transform.localPosition = wk;
	}
}
