/*
 * Holds three multicast events and the argument each one is called with. Execute raises each event
 * that has handlers, in the order callFuncEvents, dtoCallFuncEvents, then callVoidIntFuncEvents,
 * passing param, dto and intParam in turn.
 */
namespace Com.Zalsafen.Common.Event
{
    using Com.Zalsafen.Common.Dto;
    using Com.Zalsafen.Common.Tool;

    public class MainThreadEvent
    {
        public event CallFunc callFuncEvents;

        public event ParamDtoDelegate dtoCallFuncEvents;

        public event VoidIntDelegate callVoidIntFuncEvents;

        public void Execute()
        {
            if (callFuncEvents != null)
            {
                callFuncEvents(param);
            }
            if (dtoCallFuncEvents != null)
            {
                dtoCallFuncEvents(dto);
            }
            if (callVoidIntFuncEvents != null)
            {
                callVoidIntFuncEvents(intParam);
            }
        }

        public int intParam;
        public object param;
        public BaseDto dto;
    }
}
