/*
 * A global static class named Debug wraps UnityEngine.Debug. Because a type in the enclosing
 * namespace takes precedence over one brought in by a using directive, unqualified Debug calls in
 * global-namespace code resolve to this class. Each method forwards its arguments unchanged, but
 * only while isDebugBuild is true. Otherwise the call does nothing.
 */
using UnityEngine;

public static class Debug {
	public static bool isDebugBuild {
		get {
			// GameContext.DFDebug returns true only under UNITY_EDITOR, so in player builds every
			// logging and drawing call here is a no-op.
			return GameContext.Instance.DFDebug;
		}
	}

	public static void Log(object message) {
		if (isDebugBuild) {
			UnityEngine.Debug.Log(message);
		}
	}

	public static void Log(object message, Object context) {
		if (isDebugBuild) {
			UnityEngine.Debug.Log(message, context);
		}
	}

	public static void LogError(object message) {
		if (isDebugBuild) {
			UnityEngine.Debug.LogError(message);
		}
	}

	public static void LogError(object message, Object context) {
		if (isDebugBuild) {
			UnityEngine.Debug.LogError(message, context);
		}
	}

	public static void LogWarning(object message) {
		if (isDebugBuild) {
			// The message is converted with ToString before forwarding. A null message therefore
			// throws NullReferenceException when logging is active, while Log and LogError pass
			// the object through as it is.
			UnityEngine.Debug.LogWarning(message.ToString());
		}
	}

	public static void LogWarning(object message, Object context) {
		if (isDebugBuild) {
			UnityEngine.Debug.LogWarning(message.ToString(), context);
		}
	}

	public static void DrawLine(Vector3 startPos, Vector3 endPos, Color color1, float duration = 0.0f) {
		if (isDebugBuild) {
			UnityEngine.Debug.DrawLine(startPos, endPos, color1, duration);
		}
	}

	public static void DrawRay(Vector3 startPos, Vector3 endPos, Color color) {
		if (isDebugBuild) {
			// UnityEngine.Debug.DrawRay treats its second argument as an offset from startPos, so
			// the ray ends at startPos + endPos.
			UnityEngine.Debug.DrawRay(startPos, endPos, color);
		}
	}
}
