/*
 * Case-insensitive check for whether any substring of a text equals a stored keyword, keywords
 * being trimmed and lowered when added.
 */
using System.Collections.Generic;
using System.Linq;

public class WordFilter {
	private HashSet<string> m_bad_word = new HashSet<string>();

	public void SetKeywords(ICollection<string> words) {
		foreach (var item in words) {
			m_bad_word.Add(item.Trim().ToLower());
		}
	}

	public bool FindFirst(string text) {
		text = text.ToLower();
		for (int i = 0; i < text.Length; ++i) {
			// Tries every substring, so "abc" tests a, ab, abc, b, bc and c; the work grows with
			// the square of the length.
			for (int j = 1; j <= text.Length - i; ++j) {
				string sub = text.Substring(i, j);
				if (m_bad_word.Contains(sub)) {
					return true;
				}
			}
		}
		return false;
	}
}
