using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Cross platform Toast.
/// Creates a temporary popup or information message in your game or app
/// </summary>
public static class Toast
{

	/// <summary>
	/// Long display time.  Use the value as a drop in replacement for float values
	/// </summary>
	public const float Long = 5.0f;
	
	/// <summary>
	/// Short display time.  Use the value as a drop in replacement for float values
	/// </summary>
	public const float Short = 2.0f;

	/// <summary>
	/// Only the head of the queue is on screen. The others wait in the order they were made.
	/// </summary>
	private static readonly Queue<ToastBehaviour> pendingToasts = new Queue<ToastBehaviour>();

	/// <summary>
	/// Shows a message for a set amount of time.
	/// </summary>
	/// <param name="text">Text.</param>
	public static void MakeToast (string text)
	{
		MakeToast(text, Toast.Short);
	}

	/// <summary>
	/// Shows a message for a set amount of time.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="displayTime">Display time.</param>
	public static void MakeToast(string text, float displayTime)
	{
		var gameObject = new GameObject();
		var toast = gameObject.AddComponent<ToastBehaviour>();

		toast.Set(text, displayTime);

		toast.ToastFinished += ToastFinishedCallback;
		pendingToasts.Enqueue(toast);

		// A count of 1 means nothing else is showing, so this toast starts at once. Otherwise the
		// finish callback starts it later.
		if (pendingToasts.Count == 1)
		{
			pendingToasts.Peek().Show();
		}
	}
	
	private static void ToastFinishedCallback(ToastBehaviour toast)
	{
		toast.ToastFinished -= ToastFinishedCallback;
		// The finished toast is always the head, because only the head is ever shown.
		pendingToasts.Dequeue();

		if (pendingToasts.Count > 0)
		{
			pendingToasts.Peek().Show();
		}
	}

    /// <summary>
    /// Internal MonoBehavior to manage the Toast in the scene.
    /// </summary>
    private class ToastBehaviour : MonoBehaviour
    {
        public delegate void ToastCallback(ToastBehaviour toast);
        public event ToastCallback ToastFinished;

        private bool active;
        private string text;
        private float duration;
        private Color color = Color.white;
        private int fontSize = 28;

        public void Set(string text, float duration)
        {
            this.text = text;
            this.duration = duration;
            // The toast survives scene loads, so a queued one still finishes and the queue keeps
            // moving.
            DontDestroyOnLoad(this);
            name = "Toast Message";

            active = false;

            // Scales the base size of 28 to the screen's long side. Example: 1280x720 gives
            // 28*1280/1920 = 18.
            fontSize = (int)(fontSize * Mathf.Max(Screen.width, Screen.height) / 1920.0f);
        }

        public void Show()
        {
            active = true;
            StartCoroutine(ToastLifecycle());
        }

        private IEnumerator ToastLifecycle()
        {
            color.a = 0.0f;
            while (color.a < 1.0f)
            {
                // Alpha rises by 3 per second, so each fade takes about a third of a second.
                // On-screen time is the duration plus both fades.
                color.a += Time.deltaTime * 3.0f;
                color.a = Mathf.Clamp(color.a, 0.0f, 1.0f);
                yield return null;
            }

            float timer = 0;
            while (timer < duration)
            {
                timer += Time.deltaTime;
                yield return null;
            }

            while (color.a > 0.0f)
            {
                color.a -= Time.deltaTime * 3.0f;
                color.a = Mathf.Clamp(color.a, 0.0f, 1.0f);
                yield return null;
            }

            if (ToastFinished != null)
            {
                ToastFinished(this);
            }

            // The callback runs before Destroy, so the next toast starts first.
            Destroy(gameObject);
        }

        private void OnGUI()
        {
            if (!active)
                return;

            // Style text
            var toastStyle = GUI.skin.textArea;
            toastStyle.normal.textColor = Color.white;
            toastStyle.alignment = TextAnchor.MiddleCenter;
            toastStyle.fontSize = fontSize;

            // Calculate screen size and constraints
            var size = toastStyle.CalcSize(new GUIContent(text));
            float width = size.x;
            float height = size.y;
            float maximumWidth = 0.0f;

            // Calculate max width and break message into multiple lines
            if (Screen.width > Screen.height)
            {
                maximumWidth = 0.5f * Screen.width;
            }
            else
            {
                maximumWidth = 0.7f * Screen.width;
            }

            if (width > maximumWidth)
            {
                // Example: text 900 px wide against a 640 px limit becomes 2 lines, 450 px wide
                // and twice as tall.
                int lines = Mathf.CeilToInt(width / maximumWidth); // Use maximum width
                height *= lines; // Set height
                width /= lines; // Calculate width
            }

            // Add some padding
            width += fontSize / 4.0f;
            height += fontSize / 4.0f;

            // Calculate position   
            float left = Screen.width / 2.0f - width / 2.0f; // Center
            float top = Screen.height - height - fontSize; // Bottom of the screen

            // Draw Label
            var oldColor = GUI.color;
            GUI.color = this.color;
            GUI.Label(new Rect(left, top, width, height), text, toastStyle);
            GUI.color = oldColor;
        }
    }
}
