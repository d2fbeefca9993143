using Hangfire;
using velvoLix.Basic;
using velvoLix.Interface;
using velvoLix.Model.Common;
using velvoLix.Service.Common;

namespace xBasic.SMS
{
    /// <summary>
    /// The job that sends the queued messages of xSMSService: every minute, on the sms queue, the
    /// rows whose time has come and that are not sent go out through the panel that
    /// xAppSettings.SMSPanel_Type names, and each row keeps what the panel answered.
    /// </summary>
    public class xSMSSender
    {
        /// <summary>
        /// A row that failed this many times is not tried again.
        /// </summary>
        public const int MaxTry = 3;

        private readonly xContext context;

        public xSMSSender(xContext context)
        {
            this.context = context;
        }

        public static void Register() =>
            RecurringJob.AddOrUpdate<xSMSSender>("sms-send", "sms", a => a.SendQueue(), Cron.Minutely());

        /// <summary>
        /// The panel of the settings; null for none or a panel that has no provider here.
        /// </summary>
        public static ISMSService? Panel() =>
            !Enum.TryParse<xSMSPanels>(xAppSettings.SMSPanel_Type, true, out var panel) ? null : panel switch
            {
                xSMSPanels.kavenegar => new KavenegarService(),
                xSMSPanels.ippanel => new IPPanelService(),
                xSMSPanels.neginertebat => new NeginErtebatService(),
                _ => null
            };

        /// <summary>
        /// Sends the due rows and gives how many went out.
        /// </summary>
        public int SendQueue()
        {
            var panel = Panel();
            if (panel == null)
                return 0;
            var now = DateTime.UtcNow;
            var sent = 0;
            foreach (var sms in new xSMSService(context).Where(a => !a.IsSend && !a.IsRemoved && a.TimeToSend <= now && a.NumberOfTry < MaxTry).OrderBy(a => a.TimeToSend).ToList())
            {
                panel.Send(sms);
                new xSMSService(context).Update(sms);
                if (sms.IsSend)
                    sent++;
            }
            return sent;
        }
    }
}
