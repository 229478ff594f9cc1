/*
 * Service client whose web requests each get a thirty-second timeout.
 */
using System;
using System.Net;

namespace TORBENIX.Services {
  public class MediaInfoService : TORBENIX.Services.MediaInfoV04.MediaInfoV05Service {
    protected override WebRequest GetWebRequest(Uri uri) {
      WebRequest request = base.GetWebRequest(uri);
      // Timeout counts milliseconds, so 30 seconds becomes 30000.
      request.Timeout = (int)TimeSpan.FromSeconds(30).TotalMilliseconds;
      return request;
    }
  }
}
