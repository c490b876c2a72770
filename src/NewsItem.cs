/*
 * Pairs an acquiring company with the acquired one and builds the headline when Format is called,
 * reading both names at that time.
 */
using System;

public class NewsItem
{
		Company eater, eatee;

		public NewsItem (Company eater, Company eatee)
		{
				this.eater = eater;
				this.eatee = eatee;
		}

		public string Format ()
		{
				return String.Format ("{0} has acquired {1}!", this.eater.Name, this.eatee.Name);
		}
}
