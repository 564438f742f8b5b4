/*
 * Turns one piece of a key sequence into a typed keystroke. The constructor stores the raw text
 * and, unless told not to, classifies it: exact brace keywords such as {ENTER} or {START:UCASE}
 * map to a stroke type and key through one switch, and anything else falls to an argument parser
 * for {WAIT:n}, {HOLD:key} and {RELEASE:key}. Text matching none of these keeps the default stroke
 * type, String, because it is the first enum member with value 0. Any parse failure inside the
 * argument parser also ends as String.
 */
using System;

namespace TaltaBex.Utils
{
	public class RoyalKeyStroke
	{
		/// <summary>
		/// Splits a braced command such as {WAIT:500} into a name and one argument; a second
		/// separator gives three parts, and the text stays a String stroke.
		/// </summary>
		const char ARGUMENT_SEPARATOR = ':';

		#region enum KeyStrokeTypes

		/// <summary>
		/// String is member 0, so it is also the type a stroke keeps when neither parser assigns
		/// one.
		/// </summary>
		public enum KeyStrokeTypes
		{
			String,
			Wait,
			Press,
			Hold,
			Release,
			StartUpperCase,
			EndUpperCase,
			StartLowerCase,
			EndLowerCase
		}

		#endregion

		#region enum KeyStrokeKeys

		/// <summary>
		/// None (0) is the Key of every stroke that names no key, including String and Wait strokes
		/// and any failed parse.
		/// </summary>
		public enum KeyStrokeKeys
		{
			None,
			Shift,
			LeftShift,
			RightShift,
			LeftWinOrCmd,
			RightWinOrCmd,
			Control,
			LeftControl,
			RightControl,
			AltOrOption,
			LeftAltOrOption,
			RightAltOrOption,
			Space,
			Backspace,
			Break,
			Delete,
			Escape,
			Enter,
			Tab,
			CursorUp,
			CursorDown,
			CursorLeft,
			CursorRight,
			End,
			Home,
			PageUp,
			PageDown,
			Pause,
			Print,
			ScrollLock,
			Insert,
			F1,
			F2,
			F3,
			F4,
			F5,
			F6,
			F7,
			F8,
			F9,
			F10,
			F11,
			F12,
			F13,
			F14,
			F15,
			F16,
			F17,
			F18,
			F19
		}

		#endregion

		/// <summary>
		/// Gets or sets the type of key stroke.
		/// </summary>
		/// <value>The type of the key stroke.</value>
		public KeyStrokeTypes StrokeType { get; set; }

		/// <summary>
		/// Gets or sets the key if this is a KeyStrokeTypes.Press or KeyStrokeTypes.Hold or KeyStrokeTypes.Release keystroke.
		/// </summary>
		/// <value>The key.</value>
		public KeyStrokeKeys Key { get; set; }

		/// <summary>
		/// Gets or sets the key code if this is a KeyStrokeTypes.Hold or KeyStrokeTypes.Release keystroke.
		/// </summary>
		/// <value>The key code or zero if the keyboard sequence does not specify a key code.</value>
		public int KeyCode { get; set; }

		/// <summary>
		/// Gets or sets the raw value. It contains the simple keystroke which is the string that should be typed or the keyword that puts RoyalTS in a special mode.
		/// </summary>
		/// <value>The raw value.</value>
		public string RawValue { get; set; }

		/// <summary>
		/// Gets or sets the duration of the wait if the type of the key stroke is Wait.
		/// </summary>
		/// <value>The duration of the wait in milliseconds.</value>
		public int WaitDuration { get; set; }

		/// <summary>
		/// RawValue keeps rawValue as given in every case; with parseRawValue false the text is
		/// never examined, so even "{ENTER}" becomes a String stroke.
		/// </summary>
		public RoyalKeyStroke(string rawValue, bool parseRawValue = true)
		{
			this.RawValue = rawValue;

			if (parseRawValue)
				ParseRawValue(rawValue);
			else
				StrokeType = KeyStrokeTypes.String;
		}

		/// <summary>
		/// Whole-text, ordinal, case-sensitive match against fixed keywords: "{ENTER}" gives Press
		/// with Enter, while "{enter}" or "{ENTER} " falls to the argument parser and, having no
		/// colon, stays String.
		/// </summary>
		private void ParseRawValue(string rawValue)
		{
			switch (rawValue) {
					case "{START:UCASE}":
						StrokeType = KeyStrokeTypes.StartUpperCase;
						return;
					case "{START:LCASE}":
						StrokeType = KeyStrokeTypes.StartLowerCase;
						return;
					case "{END:UCASE}":
						StrokeType = KeyStrokeTypes.EndUpperCase;
						return;
					case "{END:LCASE}":
						StrokeType = KeyStrokeTypes.EndLowerCase;
						return;
					case "{SHIFT}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.Shift;
						return;
					case "{LSHIFT}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.LeftShift;
						return;
					case "{RSHIFT}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.RightShift;
						return;
					// {CMD} and {LWIN} share one case and both press LeftWinOrCmd.
					case "{CMD}":
					case "{LWIN}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.LeftWinOrCmd;
						return;
					case "{RWIN}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.RightWinOrCmd;
						return;
					case "{CTRL}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.Control;
						return;
					case "{LCTRL}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.LeftControl;
						return;
					case "{RCTRL}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.RightControl;
						return;
					case "{ALT}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.AltOrOption;
						return;
					case "{LALT}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.LeftAltOrOption;
						return;
					case "{RALT}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.RightAltOrOption;
						return;
					case "{SPACE}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.Space;
						return;
					case "{BACKSPACE}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.Backspace;
						return;
					case "{BREAK}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.Break;
						return;
					case "{DEL}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.Delete;
						return;
					case "{ESC}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.Escape;
						return;
					case "{ENTER}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.Enter;
						return;
					case "{TAB}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.Tab;
						return;
					case "{UP}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.CursorUp;
						return;
					case "{DOWN}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.CursorDown;
						return;
					case "{LEFT}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.CursorLeft;
						return;
					case "{RIGHT}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.CursorRight;
						return;
					case "{END}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.End;
						return;
					case "{HOME}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.Home;
						return;
					case "{PAGEUP}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.PageUp;
						return;
					case "{PAGEDOWN}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.PageDown;
						return;
					case "{PAUSE}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.Pause;
						return;
					case "{PRINT}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.Print;
						return;
					case "{SCROLL}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.ScrollLock;
						return;
					case "{INSERT}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.Insert;
						return;
					case "{F1}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F1;
						return;
					case "{F2}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F2;
						return;
					case "{F3}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F3;
						return;
					case "{F4}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F4;
						return;
					case "{F5}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F5;
						return;
					case "{F6}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F6;
						return;
					case "{F7}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F7;
						return;
					case "{F8}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F8;
						return;
					case "{F9}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F9;
						return;
					case "{F10}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F10;
						return;
					case "{F11}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F11;
						return;
					case "{F12}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F12;
						return;
					case "{F13}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F13;
						return;
					case "{F14}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F14;
						return;
					case "{F15}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F15;
						return;
					case "{F16}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F16;
						return;
					case "{F17}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F17;
						return;
					case "{F18}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F18;
						return;
					case "{F19}":
						StrokeType = KeyStrokeTypes.Press;
						Key = KeyStrokeKeys.F19;
						return;
					// Anything unlisted, including null and plain text, goes to the argument
					// parser, which changes nothing unless it finds a well-formed WAIT, HOLD or
					// RELEASE command.
					default:
						ParseRawValueWithArguments(rawValue);
						return;
			}
		}

		/// <summary>
		/// Malformed input either returns early, leaving the default String type, or throws into
		/// the catch, which resets the type to String.
		/// </summary>
		private void ParseRawValueWithArguments(string rawValue)
		{
			try {
				// All three checks must hold before splitting: "a:b" without braces or "{TAB}"
				// without a colon skips the block entirely.
				if (rawValue.StartsWith("{") && rawValue.EndsWith("}") && rawValue.Contains(ARGUMENT_SEPARATOR.ToString())) {
					// TrimStart and TrimEnd strip every leading and trailing brace, not just one,
					// so "{{WAIT:5}}" reads the same as "{WAIT:5}".
					string inputWithoutBraces = rawValue.TrimStart("{".ToCharArray()).TrimEnd("}".ToCharArray());
					string[] tokens = inputWithoutBraces.Split(new[]{ ARGUMENT_SEPARATOR }, StringSplitOptions.None);
					// Exactly one colon is required: "{WAIT:1:2}" splits into three parts and
					// returns here as a String stroke.
					if (tokens.Length != 2) {
						return;
					}
					string firstToken = tokens[0];
					string secondToken = tokens[1];
					// Command names are case-sensitive; "{wait:10}" matches no branch and keeps
					// the String type.
					if (firstToken == "WAIT") {
						StrokeType = KeyStrokeTypes.Wait;
						// int.Parse throws on "{WAIT:abc}" or a value beyond int range after
						// StrokeType is already Wait, and the catch reverts it to String with
						// WaitDuration still 0; "{WAIT:-5}" parses and keeps -5.
						WaitDuration = int.Parse(secondToken);
					} else if (firstToken == "HOLD" || firstToken == "RELEASE") {
						if (firstToken == "HOLD") {
							StrokeType = KeyStrokeTypes.Hold;
						} else if (firstToken == "RELEASE") {
							StrokeType = KeyStrokeTypes.Release;
						}
						// Only modifier keys can be held or released, matched as case-sensitively
						// as the keyword switch.
						switch (secondToken) {
							case "SHIFT":
								{
									Key = KeyStrokeKeys.Shift;
									return;
								}
							case "LSHIFT":
								{
									Key = KeyStrokeKeys.LeftShift;
									return;
								}
							case "RSHIFT":
								{
									Key = KeyStrokeKeys.RightShift;
									return;
								}
							// WIN is a third alias here, though the keyword switch has no {WIN}
							// case.
							case "CMD":
							case "LWIN":
							case "WIN":
								{
									Key = KeyStrokeKeys.LeftWinOrCmd;
									return;
								}
							case "RWIN":
								{
									Key = KeyStrokeKeys.RightWinOrCmd;
									return;
								}
							case "CTRL":
								{
									Key = KeyStrokeKeys.Control;
									return;
								}
							case "LCTRL":
								{
									Key = KeyStrokeKeys.LeftControl;
									return;
								}
							case "RCTRL":
								{
									Key = KeyStrokeKeys.RightControl;
									return;
								}
							case "ALT":
								{
									Key = KeyStrokeKeys.AltOrOption;
									return;
								}
							case "LALT":
								{
									Key = KeyStrokeKeys.LeftAltOrOption;
									return;
								}
							case "RALT":
								{
									Key = KeyStrokeKeys.RightAltOrOption;
									return;
								}
							// Any other key name, such as "{HOLD:ENTER}", throws so the catch
							// undoes the Hold or Release type already set.
							default:
								throw new Exception();
						}
					}
				}
			} catch (Exception) {
				// Key needs no reset, since every path that throws does so before assigning it; a
				// null rawValue also lands here via StartsWith.
				StrokeType = KeyStrokeTypes.String;
			}
		}
	}
}
