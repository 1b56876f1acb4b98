/*
 * Returns a per-install identifier: a GUID string created on first call, saved in preferences
 * under "device_id" and reused afterwards.
 */
using System;
using Xamarin.Essentials;

namespace Melleno.Logic.Helpers
{
    public class DeviceId
    {
        public string GetId()
        {
            string newId = Preferences.Get("device_id", string.Empty);
            if (string.IsNullOrWhiteSpace(newId))
            {
                newId = Guid.NewGuid().ToString();
                Preferences.Set("device_id", newId);
            }
            return newId;
        }
    }
}
