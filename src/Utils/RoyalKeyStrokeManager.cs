/*
 * Splits a key-sequence string into RoyalKeyStroke objects: each keyboard token found by
 * TokenResolver becomes its own stroke and the text between tokens becomes String strokes, so
 * "ab{TAB}c" yields "ab", "{TAB}", "c". Only the string constructor fills KeyStrokes;
 * ExecuteKeyStrokes has an empty virtual body.
 */
using System;
using System.Collections.Generic;

namespace TaltaBex.Utils
{
	public class RoyalKeyStrokeManager
	{
		/// <summary>
		/// Gets or sets the key strokes.
		/// </summary>
		/// <value>The key strokes.</value>
		public List<RoyalKeyStroke> KeyStrokes { get; set; }

		public RoyalKeyStrokeManager()
		{
		}

		public RoyalKeyStrokeManager(string keySequence)
		{
			KeyStrokes = ParseKeySequence(keySequence);
		}

		public virtual void ExecuteKeyStrokes() {
		}

		public List<RoyalKeyStroke> ParseKeySequence(string keySequence)
		{
			// CRLF is replaced first so "a\r\nb" becomes one {ENTER}, not two; a null keySequence
			// throws here.
			keySequence = keySequence.Replace("\r\n", "{ENTER}").Replace("\r", "{ENTER}").Replace("\n", "{ENTER}");

			List<RoyalKeyStroke> keyStrokes = new List<RoyalKeyStroke>();

			var keyboardTokens = TokenResolver.GetTokensRegex(keySequence, TokenResolver.KeyboardTokenPattern);

			var startExclusive = 0;
			for (int i = 0; i < keySequence.Length; i++)
			{
				var currentChar = keySequence[i];
				if (currentChar == '{')
				{
					foreach (string token in keyboardTokens)
					{
						int indexOfToken = keySequence.IndexOf(token, i);
						var isCorrectIndex = indexOfToken == i;
						if (isCorrectIndex)
						{
							string rawTextPart = keySequence.Substring(startExclusive, i - startExclusive);
							if (!string.IsNullOrEmpty(rawTextPart))
							{
								keyStrokes.Add(new RoyalKeyStroke(rawTextPart));
							}
							keyStrokes.Add(new RoyalKeyStroke(token));
							i = indexOfToken + token.Length;
							startExclusive = i;
						}
					}
				}
			}

			// Text after the last token, or the whole input when none matched, becomes a final
			// stroke; empty input gives an empty list.
			if (startExclusive < keySequence.Length)
			{
				var rawTextPart = keySequence.Substring(startExclusive);
				keyStrokes.Add(new RoyalKeyStroke(rawTextPart));
			}

			return keyStrokes;
		}
	}
}
