/*
 * Defines two numbered option sets; none = 99 sits outside the 0–3 panel values.
 */
namespace velvoLix.Basic
{
    public enum xDownAppType
    {
        DBConnection = 0,
        Updating = 1
    }

    public enum xSMSPanels
    {
        kavenegar = 0,
        ippanel = 1,
        neginertebat = 2,
        negararmaghan = 3,
        none = 99,
    }
}
