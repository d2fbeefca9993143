/*
 * Describes the outcome of an operation with a success flag, a message, an HTTP status, an
 * optional payload and an optional log id. It can be built from explicit values through the
 * primary constructor or from a preset kind, whose constructor fills in a matching status and a
 * fixed message. The parameterless constructor uses the Succed preset.
 */
using System.Net;

namespace xBasic.Common
{
    public class xResult(bool IsSucced, HttpStatusCode statusCode, string description, object? data = null, Guid? logId = null    )
    {
        public bool IsSucced { get; set; } = IsSucced;
        public string Description { get; set; } = description;
        /// <summary>
        /// Result has no constructor parameter and stays 0 unless it is set afterwards.
        /// </summary>
        public long Result { get; set; }

        public HttpStatusCode StatusCode { get; set; } = statusCode;
        public Guid? xLogId { get; set; } = logId;
        public object? Data { get; set; } = data;

        public xResult() : this(xResultDefaults.Succed) { }

        /// <summary>
        /// Chains to the primary constructor with false, status 0 and a null description, and the
        /// switch then overwrites all three. A preset value that has no case keeps those values.
        /// </summary>
        public xResult(xResultDefaults oPResultDefaults) : this(false, default, null!)
        {

            switch (oPResultDefaults)
            {
                case xResultDefaults.Validation:
                    IsSucced = false;
                    Description = "همه موارد را به درستی وارد کنید";
                    StatusCode = HttpStatusCode.BadRequest;
                    break;
                case xResultDefaults.Error:
                    IsSucced = false;
                    Description = "خطایی در حین انجام عملیات رخ داده است";
                    StatusCode = HttpStatusCode.InternalServerError;
                    break;
                case xResultDefaults.Access:
                    IsSucced = false;
                    Description = "شما دسترسی برای انجام عملیات را ندارید";
                    StatusCode = HttpStatusCode.Forbidden;
                    break;
                case xResultDefaults.Succed:
                    IsSucced = true;
                    Description = "عملیات موفقیت آمیز انجام شد";
                    StatusCode = HttpStatusCode.OK;
                    break;
                case xResultDefaults.Nothing:
                    IsSucced = true;
                    Description = "We did nothing ...";
                    StatusCode = HttpStatusCode.NoContent;
                    break;
            }
        }
    }
}
