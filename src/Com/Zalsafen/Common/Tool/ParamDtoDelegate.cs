/*
 * Callback taking one dto, which YxClient.DispatchToMainThread hands on with that dto.
 */
namespace Com.Zalsafen.Common.Tool
{
    using Com.Zalsafen.Common.Dto;

    public delegate void ParamDtoDelegate(BaseDto dto);
}
