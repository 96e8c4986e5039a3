namespace Com.Zalsafen.Common.Net
{
    using Com.Zalsafen.Common.JSON;
    using System.Net;
    using UnityEngine;

    /// <summary>
    /// One finished HTTP request: the request sent, the status and text of the answer, or the error
    /// that stopped it. www is set only for a request made through Unity's WWW.
    /// </summary>
    public class ResponseData
    {
        public JSONObject sendJson;
        public HttpStatusCode status;
        public string resp;
        public string respError;
        public WWW www;

        public string wwwText
        {
            get
            {
                return www == null ? null : www.text;
            }
        }

        /// <summary>
        /// Lets go of the answer once it has been handled.
        /// </summary>
        public void GC(object param)
        {
            resp = null;
            www = null;
        }
    }
}
