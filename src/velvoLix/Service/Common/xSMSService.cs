/*
 * Queues text messages by inserting one xSMS row for each comma-separated recipient, all sharing
 * the same text, type, template, lookup type and send time. Each insert passes false as its save
 * flag. When asked, the method commits only a transaction that is already open on the context. Any
 * exception becomes a failed xResult with status 500 and the exception message.
 */
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Common;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore;
using System.Net;
using Serilog.Events;
using Hangfire.Storage;

namespace velvoLix.Service.Common
{
    public class xSMSService : xModelManager<xSMS> 
    {

        public xSMSService(xContext _context) : base(_context)
        {
        }

        public xResult SendToQueue(string mobile, string text, SMSType type, LookupType? lookupType = LookupType.Other, string template = "", DateTime? timeToSend = null, bool isSaveChange = true)
        {
            try
            {
                // When no send time is given, it defaults to the current UTC time, so the queued
                // rows are due at once.
                if (timeToSend == null) { timeToSend = DateTime.UtcNow; }
                xResult rl;
                // Example: "a, ,b " yields rows for "a" and "b". Blank pieces are skipped, and the
                // first failed insert ends the loop with that insert's result.
                foreach (string m in mobile.Split(","))
                {
                    if (m.Trim() != "")
                    {

                        rl = new xSMSService(context).Insert(new xSMS { To = m.Trim(), Text = text, Type = type, Template = template, LookupType = lookupType.GetValueOrDefault(LookupType.Other), TimeToSend = timeToSend.Value }, false);
                        if (!rl.IsSucced)
                            return rl;
                    }
                }
                // This commits only when a transaction is already open on the context. With none
                // open, nothing is committed here.
                if (isSaveChange)
                    context.Database.CurrentTransaction?.Commit();

                return new xResult(xResultDefaults.Succed);
            }
            catch (Exception err)
            {
                return new xResult(false, HttpStatusCode.InternalServerError, err.Message);
            }
        }

    }
}
