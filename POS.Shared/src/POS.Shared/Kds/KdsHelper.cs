/*
 * Reads the KDS station list as JSON from the current store's settings. When the list holds
 * stations, it points the shared static HttpClient at the configured KDS server. CanUseKDS must be
 * set to true first. Until then, and whenever KDS is off, the list is empty, or parsing fails, an
 * empty list is returned.
 */
using POSBusiness.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;

namespace POS.Shared.Kds
{
    public class KdsHelper
    {
        public static bool CanUseKDS = false;
        public static List<KdsStationDto> kdsStations = new List<KdsStationDto>();
        public static HttpClient kds_httpClient = new HttpClient();
        public static List<KdsStationDto> GetKdsStations()
        {
            if (!CanUseKDS) { return new List<KdsStationDto>(); }
            if (POSUtils.CurrentStore.SystemWideSettings.UseKDS &&
                !string.IsNullOrEmpty(POSUtils.CurrentStore.SystemWideSettings.KdsStationList))
            {
                try
                {   
                    List<KdsStationDto> stations = JsonSerializer.Deserialize<List<KdsStationDto>>(POSUtils.CurrentStore.SystemWideSettings.KdsStationList);
                    if (stations.Any())
                    {
                        // The base address is set only while it is still unset, because HttpClient
                        // rejects BaseAddress changes after its first request. Later changes to
                        // the server address have no effect for the rest of the process.
                        if (kds_httpClient.BaseAddress == null)
                        {
                            kds_httpClient.BaseAddress = new Uri("http://" + POSUtils.CurrentStore.SystemWideSettings.KdsServerAddress + "/");
                        }
                    }
                    return stations;
                }
                catch (Exception ex)
                {
                    // Fallback if JSON or the server address is broken
                    POSUtils.ErrorLog("KdsHelper.GetKdsStations\n\r" + ex.Message);
                    return new List<KdsStationDto>();
                }
            }
            return new List<KdsStationDto>();
        }
    }
}
