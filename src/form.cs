using System;

/// <summary>
/// 配列のユーティリティメソッド群
/// </summary>
public static class form {
	public static void Foreach<T>(T[] array, Action<T> action) {
		foreach (var element in array) {
			action(element);
		}
	}
}
