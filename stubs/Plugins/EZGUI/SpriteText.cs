// Stand-in for EZGUI's SpriteText (the text mesh of every label and control), as far as the game calls it.
// Nothing is drawn: the text, colour, size and hidden state are kept; widths count characters of one size. A text
// set as a message key ("$_...") shows its translation, as the game's callers expect of it.
// The game names it both globally and as Dorbetor.PELRILIO.DragonFever.Client.SpriteText: one class, both names.
global using Dorbetor.PELRILIO.DragonFever.Client;
using UnityEngine;

namespace Dorbetor.PELRILIO.DragonFever.Client
{
	public class SpriteText : MonoBehaviour
	{
		public enum Alignment_Type { Left, Center }

		/// <summary>The language's scale of every font (set by Observer at start).</summary>
		public static float LanguageFontScale = 1f;

		public Alignment_Type alignment;
		public float offsetZ;
		string text = "";
		float characterSize = 1f, lineSpacing = 1.1f, maxWidth;
		Color color = Color.white;
		string dialogue;
		float dialogueSpeed, dialogueTime;

		public string Text
		{
			get { return text; }
			set { text = StaticMessage.GetMessage(value ?? ""); dialogue = null; }
		}

		public Color Color { get { return color; } set { SetColor(value); } }
		public void SetColor(Color c) { color = c; }
		public void Hide(bool tf) { if (renderer != null) renderer.enabled = !tf; }

		public void SetCharacterSize(float size) { characterSize = size; }
		public void SetLineSpacing(float spacing) { lineSpacing = spacing; }
		public void SetMaxWidth(float width) { maxWidth = width; }

		/// <summary>Width of a line: each character one character size wide, in the language's scale.</summary>
		public float GetWidth(string s)
		{
			float widest = 0f;
			foreach (string line in (s ?? "").Split('\n'))
				widest = Mathf.Max(widest, line.Length * characterSize * LanguageFontScale);
			return widest;
		}
		public float TotalWidth { get { return GetWidth(text); } }
		public Vector3 BottomRight
		{
			get { return new Vector3(TotalWidth, -text.Split('\n').Length * characterSize * lineSpacing, offsetZ); }
		}

		/// <summary>Shows the message a character every speed seconds (a talking window).</summary>
		public void StartDialogue(string message, float speed)
		{
			text = "";
			dialogue = message ?? "";
			dialogueSpeed = speed;
			dialogueTime = 0f;
		}
		public bool IsDialogueUpdating { get { return dialogue != null; } }
		public void EndDialogue() { if (dialogue != null) Text = dialogue; }

		void Update()
		{
			if (dialogue == null) return;
			dialogueTime += Time.deltaTime;
			int shown = dialogueSpeed > 0f ? Mathf.Min(dialogue.Length, (int)(dialogueTime / dialogueSpeed)) : dialogue.Length;
			text = dialogue.Substring(0, shown);
			if (shown == dialogue.Length) dialogue = null;
		}
	}
}
