/*
 * Only after a PvP match, stores the current UTC time as the date of the last PvP match and saves
 * the user data. StaticDraperAttributesProvider turns that date into DaysSincePvP.
 */
using System;
using BravoNor.Application;
using BravoNor.Utilities;
using BravoNor.Identity;
using BravoNor.Common.Progression;

using BravoNor.Engine.Data;

namespace BravoNor.Draper
{
	public class RecordLastPvpDateForDraperCommand: HeroesCommand
	{
		[Inject]
		public DateTimeFactory DateTimeFactory { private get; set; }
		
		[Inject]
		public UserService UserService { private get; set; }

		[Inject]
		public MatchType MatchType { private get; set; }
		
		public override void Execute()
		{
			if (MatchType.IsPvp())
			{
				DateTime date = DateTimeFactory.UtcNow();
				UserService.SetDate(NamedDates.DateOfLastPvP, date);
				UserService.Save();
			}
		}
	}
}
