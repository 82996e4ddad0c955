/*
 * Defines the log event codes as 32 enum members, each with a System.ComponentModel.Description
 * attribute giving readable text. Code that reads that attribute shows these phrases instead of
 * the identifiers. The numeric values come from member order, so the declaration order itself is
 * part of the meaning of each code.
 */
namespace ConfigModels.USBFilter
{
    public enum EnumLogEvents
    {
        /// <summary>
        /// The explicit 1 starts the numbering, and each later member is one higher. Value 0 has no
        /// name, so a default-initialised value matches no member.
        /// </summary>
        [System.ComponentModel.Description("Registration")] SC_LOG_EVENT_REGISTRATION = 1,

        [System.ComponentModel.Description("Activation")] SC_LOG_EVENT_ACTIVATION,

        [System.ComponentModel.Description("AT Trigerred")] SC_LOG_EVENT_AT_TRIGGERED,

        [System.ComponentModel.Description("Logon")] SC_LOG_EVENT_LOGON,

        [System.ComponentModel.Description("Logon failed")] SC_LOG_EVENT_LOGON_FAILED,

        [System.ComponentModel.Description("Password changed")] SC_LOG_EVENT_PASSWORD_CHANGED,

        /// <summary>
        /// Value 7; its displayed text is "Rules changed", not a wording of the identifier.
        /// </summary>
        [System.ComponentModel.Description("Rules changed")] SC_LOG_EVENT_DPP_TABLE_CHANGED,

        [System.ComponentModel.Description("Self test failed")] SC_LOG_EVENT_SELF_TEST_FAILED,

        [System.ComponentModel.Description("USB notify")] SC_LOG_EVENT_DPP_EVENT_NOTIFY,

        [System.ComponentModel.Description("Account changed")] SC_LOG_EVENT_ACCOUNT_CHANGED,

        [System.ComponentModel.Description("Assets tag changed")] SC_LOG_EVENT_ASSETS_TAG_CHANGED,

        [System.ComponentModel.Description("RFD")] SC_LOG_EVENT_RFD,

        [System.ComponentModel.Description("Terminal exit")] SC_LOG_EVENT_TERMINAL_EXIT,

        [System.ComponentModel.Description("Power-up")] SC_LOG_EVENT_POWERUP,

        [System.ComponentModel.Description("Peripheral mouse device accept")] SC_LOG_EVENT_PERIPHERAL_MOUSE_DEV_ACCEPT,

        [System.ComponentModel.Description("Peripheral device changed")] SC_LOG_EVENT_CONFIG_PERIPHERAL_DEV_CHANGED,

        /// <summary>
        /// Value 17. Inserting or removing a member above this point shifts this code and every
        /// code after it.
        /// </summary>
        [System.ComponentModel.Description("Config changed")] SC_LOG_EVENT_CONFIGSC_CHANGED,

        [System.ComponentModel.Description("Password lock")] SC_LOG_EVENT_PASSWORD_LOCK,

        [System.ComponentModel.Description("Login")] SC_LOG_EVENT_LOGIN,

        [System.ComponentModel.Description("Peripheral device rejected")] SC_LOG_EVENT_PERIPHERAL_DEV_REJECT,

        /// <summary>
        /// Value 21, displayed as "Port1 device rejected".
        /// </summary>
        [System.ComponentModel.Description("Port1 device rejected")] SC_LOG_EVENT_DPP_DEV_REJECT,

        [System.ComponentModel.Description("Admin logon failed")] SC_LOG_EVENT_OTHER_ADMIN_LOGON_FAILED,

        [System.ComponentModel.Description("Admin logon")] SC_LOG_EVENT_OTHER_ADMIN_LOGON,

        [System.ComponentModel.Description("Admin add")] SC_LOG_EVENT_OTHER_ADMIN_ADD,

        [System.ComponentModel.Description("Admin delete")] SC_LOG_EVENT_OTHER_ADMIN_DELETE,

        [System.ComponentModel.Description("Admin password changed")] SC_LOG_EVENT_OTHER_ADMIN_PASSWORD_CHANGED,

        [System.ComponentModel.Description("Admin password lock")] SC_LOG_EVENT_OTHER_ADMIN_PASSWORD_LOCK,

        [System.ComponentModel.Description("Port1 device accepted")] SC_LOG_EVENT_DPP_DEV_ACCEPTED,

        [System.ComponentModel.Description("Peripheral keyboard device accepted")] SC_LOG_EVENT_PERIPHERAL_KB_DEV_ACCEPT,

        [System.ComponentModel.Description("RFD terminal")] SC_LOG_EVENT_RFD_TERMINAL,

        /// <summary>
        /// Value 31; the Port2 pair sits at the end of the list.
        /// </summary>
        [System.ComponentModel.Description("Port2 device rejected")] SC_LOG_EVENT_DPP2_DEV_REJECT,

        /// <summary>
        /// Value 32, the highest code.
        /// </summary>
        [System.ComponentModel.Description("Port2 device accepted")] SC_LOG_EVENT_DPP2_DEV_ACCEPTED
    }
}
