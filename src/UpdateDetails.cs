/*
 * Wraps an Update with a changeable ReviewType, PICKLIST by default, and an Expanded flag; the
 * wrapped update is fixed at construction and exposed read-only.
 */
using System;
using Rendavan.Beans;

namespace Rendavan.Util
{
	public class UpdateDetails
	{
		private Update update;
		public enum ReviewType { REVIEW, TODEFER, HIDDEN, PICKLIST };
		private ReviewType type = ReviewType.PICKLIST;
		private bool expanded;

		public UpdateDetails(Update upd)
		{
			update = upd;
		}

		public Update Update
		{
			get { return update; }
		}

		public ReviewType Type
		{
			get { return type; }
			set { type = value; }
		}

		public bool Expanded
		{
			get { return expanded; }
			set { expanded = value; }
		}
	}
}
