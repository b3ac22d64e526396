/*
 * Checks that the Flurry and Google analytics components report the starting screen and then
 * forward custom events to the stubbed SDK recorders. The components are added to an inactive
 * GameObject and configured before activation.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Plugin.Tests
{
	/// <summary>
	/// Flurry and Google analytics.
	/// </summary>
	public class AnalyticsTests
	{
		// Both log the initial view at Start and send each event to their SDK.
		[Fact]
		public void AnalyticsLogTheInitialViewAndSendEvents()
		{
			using (new Scene())
			{
				var game = new GameObject("Analytics");
				// Staying inactive lets actived and id be set before the components wake up.
				game.SetActive(false);
				var flurry = game.AddComponent<AnalyticsFlurry>();
				flurry.actived = true;
				flurry.id = "flurry-key";
				var google = game.AddComponent<AnalyticsGoogle>();
				google.actived = true;
				google.id = "UA-1";
				game.SetActive(true);
				// Activation alone records nothing: the initial "Home Screen" view only appears
				// once Scene.Frames has run the frame that calls Start.
				Assert.Empty(com.flurry.android.FlurryAgent.Events);
				Assert.Empty(com.google.android.gms.analytics.Tracker.Hits);
				Scene.Frames();
				flurry.sendEvent("Level");
				flurry.sendEvent("Menu", "Open");
				google.sendEvent("Level");
				google.sendEvent("Menu", "Open");

				var events = com.flurry.android.FlurryAgent.Events;
				Assert.Equal("flurry-key", com.flurry.android.FlurryAgent.ApiKey);
				Assert.Equal(new[] { "Home Screen", "Level", "Menu" }, events.Select(e => e.Key));
				// A name-only event carries no parameters (null), while the second argument
				// becomes an "action" parameter.
				Assert.Equal(new[] { null, null, "{action=Open}" }, events.Select(e => e.Value?.ToString()));

				var hits = com.google.android.gms.analytics.Tracker.Hits;
				Assert.All(hits, h => Assert.Equal("UA-1", h["trackingId"]));
				// Flurry logs every call as a named event. Google sends a one-argument call as a
				// screen view and a two-argument call as an event with category and action.
				Assert.Equal(new[] { "screenview", "screenview", "event" }, hits.Select(h => h["hitType"]));
				Assert.Equal(new[] { "Home Screen", "Level" }, hits.Take(2).Select(h => h["screenName"]));
				Assert.Equal(new[] { "Menu", "Open" }, new[] { hits[2]["category"], hits[2]["action"] });
			}
		}
	}
}
