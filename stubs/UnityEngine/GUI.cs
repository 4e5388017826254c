// Stand-in for the Unity engine's immediate-mode GUI. There is no layout and no drawing: each control
// adds its text to Engine.controls, each area its place on the screen to Engine.areas, and a click or
// slider move that the host handed in (Engine.Click, Engine.Slide) is answered by the control it
// names, which sets GUI.changed.
using System;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name;

		public static implicit operator GUIStyle(string name)
		{
			return new GUIStyle { name = name };
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		public static bool changed;

		/// <summary>Returns the index of the clicked cell, else the selected one.</summary>
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
		{
			Engine.controls.AddRange(texts);
			int clicked = Engine.click == null ? -1 : Array.IndexOf(texts, Engine.click);
			if (clicked < 0)
				return selected;
			changed = true;
			return clicked;
		}
	}

	public static class GUILayout
	{
		/// <summary>Records the area's corners through GUI.matrix, relative to any enclosing area.</summary>
		public static void BeginArea(Rect screenRect)
		{
			Vector3 min = GUI.matrix.MultiplyPoint3x4(new Vector3(screenRect.x, screenRect.y, 0));
			Vector3 max = GUI.matrix.MultiplyPoint3x4(new Vector3(screenRect.x + screenRect.width, screenRect.y + screenRect.height, 0));
			Engine.areas.Add(new Rect(min.x, min.y, max.x - min.x, max.y - min.y));
		}

		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }

		public static void Label(string text)
		{
			Engine.controls.Add(text);
		}

		public static bool Button(string text, GUIStyle style)
		{
			Engine.controls.Add(text);
			if (text != Engine.click)
				return false;
			GUI.changed = true;
			return true;
		}

		/// <summary>
		/// Sliders are told apart by their order within the OnGUI call; a move is clamped to the range.
		/// </summary>
		public static float HorizontalSlider(float value, float leftValue, float rightValue)
		{
			if (Engine.sliders++ != Engine.slideOrder)
				return value;
			GUI.changed = true;
			return Mathf.Clamp(Engine.slideValue, leftValue, rightValue);
		}
	}
}
