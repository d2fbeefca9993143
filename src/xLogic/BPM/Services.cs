/*
 * Runs one automated BPMN task step, selected by the notation's "topic" parameter. The step's
 * inputs are read through the BPMN engine with their keys lower-cased, and the matching case does
 * the work: it queues an SMS or voice message, resolves a parser pattern, calls an external API,
 * or builds a payment invoice. It then usually hands its outputs to Done, which stores them on the
 * step and lets the engine finish the step and run the steps that follow. The payment case is the
 * exception: it ends with a redirect link, a queued SMS or an invoice result, and never calls Done
 * here.
 */
using Hangfire;
using Microsoft.AspNetCore.Http;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net;
using xBasic.Common;
using xBasic.Convert;
using xBasic.Date;
using velvoLix.Basic;
using velvoLix.Interface;
using velvoLix.Model;
using velvoLix.Model.Basic;
using velvoLix.Model.Cartable;
using velvoLix.Model.Common;
using velvoLix.Model.Finance;
using velvoLix.Model.Infrastructure.Org;
using velvoLix.Model.Module.Basic;
using velvoLix.Model.Module.Flow;
using velvoLix.Model.Module.Process;
using velvoLix.Service.Cartable;
using velvoLix.Service.Common;
using velvoLix.Service.Finance;
using velvoLix.Service.Infrastructure.Org;
using velvoLix.Service.Module.Basic;
using velvoLix.Service.Module.Flow;
using xLogic.API;
using xLogic.Parser;
using xLogic.ServiceTools.Common;
using xLogic.ServiceTools.Finance;
using xLogic.Session;

namespace xLogic.BPM
{
    /// <summary>
    /// Stateless dispatcher; each call creates the services it needs from the given context.
    /// </summary>
    public static class Services
    {
        /// <summary>
        /// Returns the first failing xResult from a sub-step as soon as it happens. Otherwise it
        /// returns the result of Done, or for payment the invoice-related result. Cases that don't
        /// check for a key read inputs["..."] directly, so a missing required input throws
        /// KeyNotFoundException.
        /// </summary>
        public static xResult Run(BPMN bpmn, xContext context, HttpContext httpContext, xFlowStep flowStep, xNotation notation)
        {
            var allInputs = bpmn.GetInputs(flowStep.Id, notation.Id);
            // Keys are lower-cased so the cases can look up "mobile", "timetosend" and so on
            // regardless of how the designer spelled them. ToDictionary throws if two keys differ
            // only by case.
            var inputs = allInputs.ToDictionary(a => a.Key.ToLower(), a => a.Value);
            // Matched case-insensitively against the lower-case case labels. Any unknown topic
            // falls through to default.
            string topic = bpmn.ValueOfParam(notation.Id, "topic").ToLower();

            xResult result;

            switch (topic)
            {
                case "parserexcution":
                    {
                        // Loads the entry id and form id of the flow that owns this step.
                        // FirstOrDefault yields null if the flow is missing, and the next line
                        // would then throw.
                        var entryform = new xFlowService(context).Where(a => a.Id == flowStep.xFlowId).ToList(a => new { a.EntryId, a.xProcessVersion.xFormId }).FirstOrDefault();

                        // The raw pattern is wrapped in "${...}" so ProcessInput treats the whole
                        // input as one expression, evaluated against the flow's form entry.
                        string parsedPath = xParser.ProcessInput("${" + inputs["pattern"] + "}", entryform.xFormId, entryform.EntryId, context, new ShamsiDateConvertor(), httpContext, true);

                        // The parser result is passed through the engine's own UseParser for this
                        // flow before being exposed as the "path" output.
                        string parsedString = bpmn.UseParser(parsedPath, flowStep.xFlowId);

                        result = Done(context, flowStep.Id, notation.Id, notation.xProcessVersionId, new { path = parsedString }, bpmn);

                        break;
                    }
                case "sms":
                    {
                        // Queues a plain SMS. An empty or absent "timetosend" means send now
                        // (UtcNow); otherwise it must be parseable by DateTime.Parse or this
                        // throws.
                        var res = new xSMSService(context).SendToQueue(inputs["mobile"],
                           inputs["text"],
                           SMSType.SMS,
                           null,
                           timeToSend: inputs.Keys.Contains("timetosend") && !inputs["timetosend"].IsNullOrEmpty() ?
                           System.DateTime.Parse(inputs["timetosend"]) : System.DateTime.UtcNow);

                        // Only a successfully queued message completes the step. A failed queue
                        // result is returned as is, and the step stays open.
                        if (res.IsSucced)
                            result = Done(context, flowStep.Id, notation.Id, notation.xProcessVersionId, new { status = res.IsSucced ? "success" : "failed", message = res.Description }, bpmn);

                        else
                            result = res;

                        break;
                    }
                case "smslookup":
                    {
                        // The "type" input selects a LookupType member by case-insensitive name,
                        // e.g. "payment" matches LookupType.Payment. An unmatched name makes First
                        // throw. Without "type" it defaults to LookupType.Other, and without
                        // "template" it defaults to an empty template.
                        var res = new xSMSService(context).SendToQueue(inputs["mobile"],
                            inputs["token"],
                            SMSType.SMSLookup,
                            lookupType: inputs.Keys.Contains("type") && !inputs["type"].IsNullOrEmpty() ?
                            Enum.Parse<LookupType>(typeof(LookupType).GetFields().First(a => a.Name.ToLower() == inputs["type"].ToLower()).Name) : LookupType.Other,
                            template: inputs.Keys.Contains("template") ? inputs["template"] : "",
                            timeToSend: inputs.Keys.Contains("timetosend") && !inputs["timetosend"].IsNullOrEmpty() ?
                            System.DateTime.Parse(inputs["timetosend"]) : System.DateTime.UtcNow);

                        if (res.IsSucced)
                            result = Done(context, flowStep.Id, notation.Id, notation.xProcessVersionId, new { status = res.IsSucced ? "success" : "failed", message = res.Description }, bpmn);

                        else
                            result = res;

                        break;
                    }
                case "call":
                    {
                        // Same as the sms case but queued as a voice call.
                        var res = new xSMSService(context).SendToQueue(inputs["mobile"],
                            inputs["text"],
                            SMSType.Call,
                            timeToSend: inputs.Keys.Contains("timetosend") && !inputs["timetosend"].IsNullOrEmpty() ?
                            System.DateTime.Parse(inputs["timetosend"]) : System.DateTime.UtcNow);

                        if (res.IsSucced)
                            result = Done(context, flowStep.Id, notation.Id, notation.xProcessVersionId, new { status = res.IsSucced ? "success" : "failed", message = res.Description }, bpmn);

                        else
                            result = res;
                        break;
                    }
                case "calllookup":
                    {
                        // Lookup variant of call; type, template and timetosend follow the same
                        // rules as smslookup.
                        var res = new xSMSService(context).SendToQueue(inputs["mobile"],
                             inputs["token"],
                             SMSType.CallLookup,
                             lookupType: inputs.Keys.Contains("type") && !inputs["type"].IsNullOrEmpty() ?
                             Enum.Parse<LookupType>(typeof(LookupType).GetFields().First(a => a.Name.ToLower() == inputs["type"].ToLower()).Name) : LookupType.Other,
                             template: inputs.Keys.Contains("template") ? inputs["template"] : "",
                             timeToSend: inputs.Keys.Contains("timetosend") && !inputs["timetosend"].IsNullOrEmpty() ?
                            System.DateTime.Parse(inputs["timetosend"]) : System.DateTime.UtcNow);

                        if (res.IsSucced)
                            result = Done(context, flowStep.Id, notation.Id, notation.xProcessVersionId, new { status = res.IsSucced ? "success" : "failed", message = res.Description }, bpmn);
                        else
                            result = res;

                        break;
                    }
                case "email":
                    {
                        // Email, notification and aiagent do no work here. They pass the
                        // lower-cased inputs straight through as the step's outputs.
                        result = Done(context, flowStep.Id, notation.Id, notation.xProcessVersionId, inputs, bpmn);
                        break;
                    }
                case "notification":
                    {
                        result = Done(context, flowStep.Id, notation.Id, notation.xProcessVersionId, inputs, bpmn);
                        break;
                    }

                case "aiagent":
                    {
                        result = Done(context, flowStep.Id, notation.Id, notation.xProcessVersionId, inputs, bpmn);
                        break;
                    }
                case "payment":
                    {
                        // Required: the customer cover id. Guid.Parse throws on a malformed value.
                        var customerCoverId = Guid.Parse(inputs["cover"]);

                        // Required: comma-separated product ids. Their order defines the row order
                        // of every per-product list below.
                        List<Guid> products = inputs["products"].Split(',').Select(a => new Guid(a.Trim())).ToList();

                        // Optional customer fields with dotted keys (e.g. "customer.city"); absent
                        // ones become empty strings.
                        var client = (name: inputs.ContainsKey("customer.name") ? inputs["customer.name"] : "",
                        province: inputs.ContainsKey("customer.province") ? inputs["customer.province"] : "",
                        city: inputs.ContainsKey("customer.city") ? inputs["customer.city"] : "",
                        phonenumebr: inputs.ContainsKey("customer.phonenumber") ? inputs["customer.phonenumber"] : "",
                        address: inputs.ContainsKey("customer.address") ? inputs["customer.address"] : "",
                        postalcode: inputs.ContainsKey("customer.postalcode") ? inputs["customer.postalcode"] : "",
                        economicalnumber: inputs.ContainsKey("customer.economicalnumber") ? inputs["customer.economicalnumber"] : "",
                        registerationnumber: inputs.ContainsKey("customer.registrationnumber") ? inputs["customer.registrationnumber"] : "");


                        // Optional seller fields, read the same way as the customer fields.
                        var seller = (name: inputs.ContainsKey("seller.name") ? inputs["seller.name"] : "",
                    province: inputs.ContainsKey("seller.province") ? inputs["seller.province"] : "",
                    city: inputs.ContainsKey("seller.city") ? inputs["seller.city"] : "",
                    phonenumebr: inputs.ContainsKey("seller.phonenumber") ? inputs["seller.phonenumber"] : "",
                    address: inputs.ContainsKey("seller.address") ? inputs["seller.address"] : "",
                    postalcode: inputs.ContainsKey("seller.postalcode") ? inputs["seller.postalcode"] : "",
                    economicalnumber: inputs.ContainsKey("seller.economicalnumber") ? inputs["seller.economicalnumber"] : "",
                    registerationnumber: inputs.ContainsKey("seller.registrationnumber") ? inputs["seller.registrationnumber"] : "");


                        var productsData = new xProductService(context).Where(a => products.Contains(a.Id)).ToList(a => new
                        {
                            a.Price,
                            a.Code,
                            a.TaxRate,
                            a.DiscountRate,
                            a.Title,
                            a.Id,
                            a.Unit
                        });
                        // Reorders the queried products to match the input order. A repeated id
                        // yields a repeated row. An id with no product makes First throw.
                        productsData = products.Select(id => productsData.First(a => a.Id == id)).ToList();

                        var description = inputs.ContainsKey("description") ? inputs["description"] : "";
                        var depositid = inputs.ContainsKey("depositid") ? inputs["depositid"] : "";

                        // The ISO 8601 duration sets both the invoice deadline and the expiry job
                        // delay. A zero duration means no deadline and no job.
                        var expiretime = TimeSpanConvert.ParseIso8601Duration(inputs.ContainsKey("expiretime") ? inputs["expiretime"] : "");

                        // Without a "gateways" list, the invoice is offered through every gateway
                        // returned by xGatewayService.
                        var gateways = inputs.ContainsKey("gateways") ?
                            inputs["gateways"].Split(",").Select(Guid.Parse).ToList() :
                            new xGatewayService(context).ToList(a => a.Id).ToList();

                        // Quantities default to 1 per product. Each comma list below is indexed by
                        // product position, so it needs at least as many entries as there are
                        // products.
                        var quantities = inputs.ContainsKey("quantity") ? inputs["quantity"].Split(",").Select(double.Parse).ToList() : products.Select(_ => 1.0).ToList();

                        // A blank entry keeps the product's catalogue price. For example, with two
                        // products priced 500 and 800, "amount" = ",700" gives [500, 700].
                        var amounts = inputs.ContainsKey("amount") ? inputs["amount"].Split(',').Select((a, i) => (a.Trim() == "") ? productsData[i].Price : double.Parse(a.Trim())).ToList() : productsData.Select(a => a.Price).ToList();

                        // Discount rate comes from an explicit rate, else from the amount divided
                        // by the unit amount, else from the product. For example, discountamount
                        // 100 on amount 1000 gives 0.1.
                        var discountrate =
                            inputs.ContainsKey("discountrate") ? inputs["discountrate"].Split(',').Select(double.Parse).ToList() :
                            inputs.ContainsKey("discountamount") ? inputs["discountamount"].Split(',').Select((a, i) => double.Parse(a) / amounts[i]).ToList() :
                            productsData.Select((a, i) => a.DiscountRate).ToList();


                        // The discount per unit is always recomputed from the rate, so both input
                        // forms end up consistent.
                        var discountamount = discountrate.Select((a, i) => a * amounts[i]).ToList();


                        // Tax is charged on the discounted amount. For example, taxamount 81 on
                        // amount 1000 with discount 100 gives 81 / 900 = 0.09.
                        var taxrate = inputs.ContainsKey("taxrate") ? inputs["taxrate"].Split(',').Select(double.Parse).ToList() :
                            inputs.ContainsKey("taxamount") ? inputs["taxamount"].Split(',').Select((a, i) => double.Parse(a) / (amounts[i] - discountamount[i])).ToList() :
                            productsData.Select((a, i) => a.TaxRate).ToList();

                        // Per-unit tax. With amount 1000, discount 100 and rate 0.09, this gives
                        // 81.
                        var taxamount = taxrate.Select((a, i) => a * (amounts[i] - discountamount[i])).ToList();

                        // Uses the first finance setting's indicator to number the invoice. First
                        // throws if no setting exists.
                        var indicatorsetting = new xFinanceSettingService(context).ToList(a => a.xIndicator).First();

                        var invoiceId = Guid.NewGuid();

                        // The serial number is reserved for the pre-generated invoice id before
                        // the invoice exists. A failure aborts before anything else is saved.
                        var serialNumberResult = xIndicatorServiceTool.CreateNew(context, indicatorsetting, invoiceId, IndicatorType.Finance, false);

                        if (!serialNumberResult.IsSucced)
                            return serialNumberResult;

                        var serialnumber = (string)serialNumberResult.Data;

                        // Totals are summed over all rows and rounded to whole units. For example,
                        // one row with amount 1000, discount 100, tax 81 and quantity 2 gives
                        // TotalPrice 2000, TotalDiscountAmount 200, TotalTaxAmount 162 and
                        // TotalAmount (1000 + 81 - 100) * 2 = 1962.
                        var invoice = new xInvoice
                        {
                            Id = invoiceId,
                            xFlowStepId = flowStep.Id,
                            DeadlineDate = expiretime == TimeSpan.Zero ? null : System.DateTime.UtcNow.Add(expiretime),
                            SerialNumber = serialnumber,
                            State = InvoiceState.Doing,
                            DepositID = depositid,
                            Description = description,
                            CustomerCoverId = customerCoverId,
                            CustomerName = client.name,
                            CustomerProvince = client.province,
                            CustomerCity = client.city,
                            CustomerPhoneNumber = client.phonenumebr,
                            CustomerAddress = client.address,
                            CustomerPostalCode = client.postalcode,
                            CustomerEconomicalNumber = client.economicalnumber,
                            CustomerRegistrationNumber = client.registerationnumber,
                            SellerName = seller.name,
                            SellerProvince = seller.province,
                            SellerCity = seller.city,
                            SellerPhoneNumber = seller.phonenumebr,
                            SellerAddress = seller.address,
                            SellerPostalCode = seller.postalcode,
                            SellerEconomicalNumber = seller.economicalnumber,
                            SellerRegistrationNumber = seller.registerationnumber,
                            TotalPrice = Math.Round(amounts.Select((a, i) => a * quantities[i]).Sum(), 0),
                            TotalDiscountAmount = Math.Round(discountamount.Select((a, i) => a * quantities[i]).Sum(), 0),
                            TotalTaxAmount = Math.Round(taxamount.Select((a, i) => a * quantities[i]).Sum(), 0),
                            TotalAmount = Math.Round(amounts.Select((a, i) => (a + taxamount[i] - discountamount[i]) * quantities[i]).Sum(), 0),
                        };


                        // Rows are numbered from 1 in input order. Rates are rounded to 2 decimals
                        // and money to whole units, the same way as the invoice totals.
                        var invoiceitems = products.Select((a, i) => new xInvoiceItem
                        {
                            Row = i + 1,
                            xInvoiceId = invoice.Id,
                            xProductId = productsData[i].Id,
                            ProductCode = productsData[i].Code ?? "",
                            ProductTitle = productsData[i].Title,
                            Unit = productsData[i].Unit,
                            UnitPrice = Math.Round(amounts[i], 0),
                            TaxRate = Math.Round(taxrate[i], 2),
                            TaxAmount = Math.Round(taxamount[i], 0),
                            DiscountAmount = Math.Round(discountamount[i], 0),
                            DiscountRate = Math.Round(discountrate[i], 2),
                            Quantity = Math.Round(quantities[i], 2),
                            TotalAmount = Math.Round((amounts[i] + taxamount[i] - discountamount[i]) * quantities[i], 0),
                        }).ToList();

                        var invoicegateways = gateways.Select(a => new xInvoiceGateway()
                        {
                            xGatewayId = a,
                            xInvoiceId = invoice.Id
                        }).ToList();


                        // Children are attached before the insert so the invoice, its items and
                        // its gateways are inserted together.
                        invoice.xInvoiceGateways = invoicegateways;
                        invoice.xInvoiceItems = invoiceitems;


                        // A free invoice is marked paid immediately and never gets an expiry job.
                        if (invoice.TotalAmount == 0)
                        {
                            invoice.State = InvoiceState.paid;
                        }
                        else
                        {
                            if (expiretime != TimeSpan.Zero)
                                invoice.ExpireJobId = BackgroundJob.Schedule<TimerFunctions>(a => a.expireInvoice(invoice.Id, 3), expiretime);
                        }

                        result = new xInvoiceService(context).Insert(invoice);


                        if (!result.IsSucced)
                            return result;

                        // For a free invoice, the paid-invoice handling in xInvoiceTool produces
                        // the final result; no link or SMS follows.
                        if (invoice.TotalAmount == 0)
                            return xInvoiceTool.SetInvoiceResult(invoice.Id, InvoiceState.paid, context, httpContext, false);

                        var cover = new xCoverService(context).GetById(invoice.CustomerCoverId.Value);

                        // The current user may pay directly in two cases. One is an enabled
                        // personal cover belonging to the logged-in user. The other is a
                        // non-personal cover whose org post is among the user's enabled posts;
                        // here xOrgPostId must have a value.
                        if ((cover.Type == xCoverType.Personnal && cover.isEnable && cover.xPeopleId == xSession.LoggedInUserGuid(httpContext)) ||
                            (cover.Type != xCoverType.Personnal && xSession.GetEnablexOrgPosts(httpContext).Select(a => a.Id).Contains(cover.xOrgPostId.Value)))
                        {
                            // The inserted invoice's result is returned with a redirect to the
                            // invoice page.
                            result.Data = new BPMN.BPMNExecuteResult() { RedirectLink = $"/jupyter/invoice?id={invoice.Id}" };

                            break;
                        }

                        // Otherwise the payer is notified: the cover's person's mobile gets a
                        // payment lookup SMS carrying the serial number. With no mobile, the
                        // insert result is returned unchanged.
                        var mobile = new xCoverService(context).Where(a => a.Id == invoice.CustomerCoverId).ToList(a => a.xPeople.Mobile).FirstOrDefault();

                        if (!mobile.IsNullOrEmpty())
                            result = new xSMSService(context).SendToQueue(mobile, invoice.SerialNumber.ToString(), SMSType.SMSLookup, LookupType.Payment);

                        break;
                    }
                case "api":
                    {
                        // "url" and "method" are required; "body", "header" and "file" are
                        // optional.
                        var url = inputs["url"];
                        var method = inputs["method"];
                        var body = inputs.ContainsKey("body") ? inputs["body"] : null;
                        var header = inputs.ContainsKey("header") ? inputs["header"] : null;

                        var files = inputs.ContainsKey("file") ? inputs["file"] : null;

                        Dictionary<string, List<xFile>> filedic = new Dictionary<string, List<xFile>>();
                        if (!files.IsNullOrEmpty())
                        {
                            // "file" is JSON mapping a field name to a list of module file ids,
                            // e.g. {"attachments":[id1,id2]}. Each name becomes one multi-file
                            // entry.
                            foreach (var file in JsonConvert.DeserializeObject<Dictionary<string, List<Guid>>>(files))
                            {
                                List<xFile> flist = new List<xFile>();
                                foreach (var fileId in file.Value)
                                {
                                    var moduleFile = new xModuleFileService(context).Where(a => a.Id == fileId).FirstOrDefault();

                                    // One unknown file id aborts the whole call with NotFound
                                    // before any request is sent.
                                    if (moduleFile == null)
                                        return new xResult(false, HttpStatusCode.NotFound, $"file {fileId} not found!");

                                    flist.Add(moduleFile);
                                }

                                filedic.Add(file.Key, flist);
                            }
                        }

                        var apiResult = new APIService().CallApi(url, method, body, header, filedic);

                        // The API result's IsSuccess is read dynamically. It decides whether the
                        // step is stamped as accepted (green) or rejected (red).
                        if (((dynamic)apiResult).IsSuccess)
                        {
                            flowStep.ParaphType = ParaphType.Accept;
                            flowStep.ParaphColor = "green";
                            flowStep.ParaphName = "Accept";
                            flowStep.ParaphIcon = "ki-outline fs-4 ki-check-square";
                            flowStep.ParaphTitle = "موفق";
                        }
                        else
                        {
                            flowStep.ParaphType = ParaphType.Reject;
                            flowStep.ParaphColor = "red";
                            flowStep.ParaphName = "Reject";
                            flowStep.ParaphIcon = "ki-outline ki-cross-square";
                            flowStep.ParaphTitle = "خطا";
                        }

                        // The stamp is saved before the step is completed. If the save fails, the
                        // step stays open and the API result is discarded.
                        result = new xFlowStepService(context).Update(flowStep);
                        if (!result.IsSucced)
                            return result;


                        // The full API result becomes the step's outputs whether the call
                        // succeeded or failed.
                        result = Done(context, flowStep.Id, notation.Id, notation.xProcessVersionId, apiResult, bpmn);
                        break;
                    }
                default:
                    // Unlike the named cases, the inputs are passed on with their original key
                    // casing.
                    result = Done(context, flowStep.Id, notation.Id, notation.xProcessVersionId, allInputs, bpmn);

                    break;
            }

            return result;
        }

        /// <summary>
        /// Chosen at compile time when outputs is statically a Dictionary&lt;string, string&gt;, as
        /// with the lower-cased inputs. Creates an engine when none is given, stores the outputs on
        /// the step, then asks the engine to complete the step and run the steps that follow under
        /// the given process version.
        /// </summary>
        public static xResult Done(xContext context, Guid flowStepId, Guid notationId, Guid pvid, Dictionary<string, string> outputs, BPMN bpmn = null)
        {
            if (bpmn == null)
                bpmn = new BPMN(context);

            bpmn.SetOutputs(flowStepId, notationId, outputs);

            return bpmn.DoneStepAndExcuteNexts(flowStepId, pvid);
        }
        /// <summary>
        /// Fallback overload for anonymous objects and dynamic values, such as the SMS status or
        /// API result. Outputs are stored before completion, so the steps that run next can read
        /// them.
        /// </summary>
        public static xResult Done(xContext context, Guid flowStepId, Guid notationId, Guid pvid, dynamic outputs, BPMN bpmn = null)
        {
            if (bpmn == null)
                bpmn = new BPMN(context);

            bpmn.SetOutputs(flowStepId, notationId, outputs);

            return bpmn.DoneStepAndExcuteNexts(flowStepId, pvid);
        }
    }
}
