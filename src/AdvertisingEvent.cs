/*
 * Holds one optional callback that providers invoke with each EventResult.
 */
using System;
using UnityEngine;

namespace Plugin
{
	public class AdvertisingEvent
	{
        public Action<EventResult> CallbackResult {
        	get; set;
        }
	}
}
