/*
 * Creates dtos bound to one client: GetDto makes a new instance of the requested type on each call
 * and sets its client, so each call returns a distinct object.
 */
namespace Com.Zalsafen.Common.Manager
{
    using Com.Zalsafen.Common.Dto;
    using System;

    public class DtoMgr
    {
        private YxClient _client;

        public DtoMgr(YxClient client)
        {
            this._client = client;
        }

        public T GetDto<T>() where T : BaseDto
        {
            T result = default(T);
            Type type = typeof(T);
            if (type != null)
            {
                // Activator needs a public parameterless constructor on T.
                BaseDto dto = (BaseDto)Activator.CreateInstance(type);
                dto.client = client;
                result = (T)dto;
            }
            return result;
        }

        public YxClient client
        {
            get
            {
                return this._client;
            }
        }
    }
}
