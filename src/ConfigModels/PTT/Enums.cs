/*
 * Declares six small enums for PTT mode, state, message type, button action, event and button-lock
 * state; none sets explicit values, so each counts up from zero.
 */
namespace ConfigModels.PTT
{
    public enum Modes
    {
        A,

        B,
    };

    public enum States
    {
        Idle,

        Ready,

        Active,

        Config,
    };

    public enum MessageTypes
    {
        AUTH,
        CONFIG,
        CONFIG_OK,
        KEEP_ALIVE,

    }

    public enum Actions
    {
        Press,

        Release,
    };

    public enum Events
    {
        Connect,

        Disconnect,

        On,

        Off,

        Panic,
    };

    public enum ButtonStates
    {
        BtnLock,

        BtnUnlock,

        Both
    };
}
