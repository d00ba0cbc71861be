/*
 * A do-nothing tag suggestion strategy, shared through one lazily created instance: it offers no
 * suggestions, ignores accept and reject calls and reports zero counts.
 */
using System.Collections.Generic;
using QuariVia.Data;

namespace QuariVia.Assistants.Suggestion.Strategies
{
	public class TagSuggestionsStrategyEmpty : ITagSuggestionsStrategy
	{
		private static ITagSuggestionsStrategy instance;
		/// <summary>
		/// LoadData returns this same list object on every call.
		/// </summary>
		private readonly List<ISuggestedTag> emptyList = new List<ISuggestedTag>();

		public static ITagSuggestionsStrategy Instance
		{
			get
			{
				if (instance == null)
					instance = new TagSuggestionsStrategyEmpty();

				return instance;
			}
		}

		private TagSuggestionsStrategyEmpty()
		{
		}

		#region ITagSuggestionsStrategy Members

		public ITag AcceptSuggestedTag(ISuggestedTag suggested)
		{
			// Accepting never produces a tag, so callers always get null.
			return null;
		}

		public void RejectSuggestedTag(ISuggestedTag suggested)
		{
		}

		public List<ISuggestedTag> LoadData()
		{
			return this.emptyList;
		}

		public int TotalSuggestionsCount
		{
			get { return 0; }
		}

		public int MostRelevantSuggestionsCount
		{
			get { return 0; }
		}

		/// <summary>
		/// Nothing is accepted, since there are no relevant suggestions.
		/// </summary>
		public void AcceptAllRelevant()
		{
		}

		public string CountDescription
		{
			get { return "no suggestions."; }
		}

		public string MostRelevantSuggestionsCountDescription
		{
			get { return "no suggestions."; }
		}

		#endregion
	}
}
