using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;

/// <summary>
/// Builds each server call as an XML document, encrypts it into the "request" form field and
/// reports the outcome to the callback as a ValidationReport, on success and on failure alike.
/// </summary>
sealed class XmlRequestBuilder
{
    /// <summary>
    /// These method names go out in the "method" attribute and are matched again in
    /// parseRawResponse to choose how a reply item is read, so each sent name and its parser branch
    /// must stay equal.
    /// </summary>
    private readonly string method_settings = ResourceStrings.grv(2000293884);
    private readonly string method_namedSetting = ResourceStrings.grv(2000293704);
    private readonly string method_config = ResourceStrings.grv(2000293560);
    private readonly string method_list = ResourceStrings.grv(2000293580);
    private readonly string method_document = ResourceStrings.grv(2000293438);
    private readonly string method_root = ResourceStrings.grv(2000334785);
    private readonly string defaultParameterType = ResourceStrings.grv(2000331220);

    public void SendSettings(ShiftLabels file, string _userGuid, ResponseCallback callback)
    {
        // Failures while building or encrypting go to onError with a message for this call, so the
        // callback still runs once.
        try
        {
            Dictionary<string, string> _params;
            XmlDocument requestBuilder = formRequestBuilder(file, out _params);

            XmlNode node = XmlNodeExtensions.AppendElement(requestBuilder.SelectSingleNode("connection/params"), "response");
            XmlNodeExtensions.AppendAttribute(XmlNodeExtensions.AppendAttribute(node, "method", this.method_settings), "userGuid", _userGuid);

            // Only the request XML is encrypted; the three fields from formRequestBuilder travel
            // beside it unchanged.
            _params["request"] = SecretStore.Encrypt(requestBuilder.OuterXml, file.GetRoom(), this.defaultParameterType);

            FormUploader.UploadFormAsync(_params, delegate(string _str)
            {
                parseRawResponse(_str, callback);
            }, delegate(Exception ex, string exMessage)
            {
                onError(ex, exMessage, callback);
            });
        }
        catch (Exception ex)
        {
            onError(ex, ResourceStrings.grv(2000293690), callback);
        }
    }

    public void SendNamedSetting(ShiftLabels file, string _userGuid, string password, ResponseCallback callback)
    {
        try
        {
            Dictionary<string, string> _params;
            XmlDocument requestBuilder = formRequestBuilder(file, out _params);

            XmlNode node = XmlNodeExtensions.AppendElement(requestBuilder.SelectSingleNode("connection/params"), "response");
            // The new password goes into the request XML and leaves this method only inside the
            // encrypted field.
            XmlNodeExtensions.AppendAttribute(XmlNodeExtensions.AppendAttribute(XmlNodeExtensions.AppendAttribute(node, "method", this.method_namedSetting), "userGuid", _userGuid), "newPass", password);

            _params["request"] = SecretStore.Encrypt(requestBuilder.OuterXml, file.GetRoom(), this.defaultParameterType);

            FormUploader.UploadFormAsync(_params, delegate(string _str)
            {
                parseRawResponse(_str, callback);
            },
            delegate(Exception ex, string exMessage)
            {
                onError(ex, exMessage, callback);
            });
        }
        catch (Exception ex)
        {
            onError(ex, ResourceStrings.grv(2000293741), callback);
        }
    }

    public void SendConfig(ShiftLabels file, string _userGuid, ResponseCallback callback)
    {
        try
        {
            Dictionary<string, string> _params;
            XmlDocument requestBuilder = formRequestBuilder(file, out _params);

            XmlNode node = XmlNodeExtensions.AppendElement(requestBuilder.SelectSingleNode("connection/params"), "response");
            XmlNodeExtensions.AppendAttribute(XmlNodeExtensions.AppendAttribute(node, "method", this.method_config), "userGuid", _userGuid);

            _params["request"] = SecretStore.Encrypt(requestBuilder.OuterXml, file.GetRoom(), this.defaultParameterType);

            FormUploader.UploadFormAsync(_params, delegate(string _str) 
            {
                parseRawResponse(_str, callback);
            },
            delegate(Exception ex, string exMessage)
            {
                onError(ex, exMessage, callback);
            });
        }
        catch (Exception ex)
        {
            onError(ex, ResourceStrings.grv(2000293544), callback);
        }
    }

    public void SendListRequest(ShiftLabels file, Document2 instance, List<string> _themesAr, ResponseCallback callback)
    {
        try
        {
            Dictionary<string, string> _params;
            XmlDocument requestBuilder = formRequestBuilder(file, out _params);

            XmlNode node = XmlNodeExtensions.AppendElement(requestBuilder.SelectSingleNode("connection/params"), "response");
            // Here the user guid comes from the document instance, not from a parameter.
            XmlNodeExtensions.AppendAttribute(XmlNodeExtensions.AppendAttribute(node, "method", this.method_list), "userGuid", instance.GetDeviceId().ToString());

            XmlElement themesNode = requestBuilder.CreateElement("themes");
            node.AppendChild(themesNode);

            // An empty theme list still sends an empty themes element.
            foreach (string item in _themesAr)
            {
                XmlNode themeNode = XmlNodeExtensions.AppendAttribute(requestBuilder.CreateElement("theme"), "guid", item);
                themesNode.AppendChild(themeNode);
            }

            _params["request"] = SecretStore.Encrypt(requestBuilder.OuterXml, file.GetRoom(), this.defaultParameterType);

            // The spec rides in the closure so the reply can be turned back into a document for
            // the same instance and themes. It holds the caller's list object, so changes to that
            // list before the reply arrives are seen by the parser.
            ResponseSpec spec = new ResponseSpec();
            spec.SetParameterSource(instance);
            spec.SetParameterNames(_themesAr);

            FormUploader.UploadFormAsync(_params, delegate(string _str)
            {
                parseRawResponse(_str, callback, spec);
            },
            delegate(Exception ex, string exMessage)
            {
                onError(ex, exMessage, callback);
            });
        }
        catch (Exception ex)
        {
            onError(ex, ResourceStrings.grv(2000293609), callback);
        }
    }

    public void SendDocument(ShiftLabels file, XmlDocument responseXML, ResponseCallback callback)
    {
        try
        {
            Dictionary<string, string> _params;
            XmlDocument requestBuilder = formRequestBuilder(file, out _params);

            XmlNode paramsTag = requestBuilder.SelectSingleNode("connection/params");
            XmlElement response = requestBuilder.CreateElement("response");
            XmlNodeExtensions.AppendAttribute(response, "method", this.method_document);
            paramsTag.AppendChild(response);
            // A node from another document must be imported before it can be appended, and the
            // deep import copies its whole subtree. Only the first child of the given document is
            // sent.
            XmlNode impNode = requestBuilder.ImportNode(responseXML.FirstChild, true);
            response.AppendChild(impNode);

            _params["request"] = SecretStore.Encrypt(requestBuilder.OuterXml, file.GetRoom(), this.defaultParameterType);

            FormUploader.UploadFormAsync(_params, delegate(string _str)
            {
                parseRawResponse(_str, callback);
            }, 
            delegate(Exception ex, string exMessage)
            {
                onError(ex, exMessage, callback);
            });
        }
        catch (Exception ex)
        {
            onError(ex, ResourceStrings.grv(2000293460), callback);
        }
    }

    /// <summary>
    /// Creates the request and connection skeleton and the plain form fields. Each caller adds its
    /// own payload and the "request" field.
    /// </summary>
    private XmlDocument formRequestBuilder(ShiftLabels file, out Dictionary<string, string> _params)
    {
        XmlDocument result = new XmlDocument();
        XmlElement root = result.CreateElement("request");
        XmlNodeExtensions.AppendAttribute(root, "pageMethod", this.method_root);

        XmlElement connection = result.CreateElement("connection");

        result.AppendChild(root);
        root.AppendChild(connection);

        _params = new Dictionary<string, string>();

        _params["campaignGuid"] = file.GetCategory();
        _params["requestGuid"] = file.GetName();
        _params["sourceGuid"] = file.GetDescription();

        return result;
    }

    /// <summary>
    /// Logs the failure and still answers the callback, so a caller waiting on a reply always gets
    /// one.
    /// </summary>
    private void onError(Exception ex, string exMessage, ResponseCallback callback)
    {
        WebException webException = ex as WebException;

        ErrorLog.WriteLog(ex, exMessage);

        ReportSettings settings = new ReportSettings();
        // Only a DNS lookup failure gets its own title. Every other error yields a report with
        // default settings.
        if (webException != null && webException.Status == WebExceptionStatus.NameResolutionFailure)
        {
            settings.SetTitle(ResourceStrings.grv(2000293296));
        }

        ValidationReport output = new ValidationReport();
        output.SetContext(settings);

        callback(output);
    }

    private void parseRawResponse(string str, ResponseCallback callback, object requestBuilder = null)
    {
        try
        {
            using (StringReader reader = new StringReader(str))
            {
                XmlDocument xml = new XmlDocument();
                // A null resolver keeps the parser from fetching external DTDs or entities that
                // the reply refers to.
                xml.XmlResolver = null;
                xml.Load(reader);

                ValidationReport report = new ValidationReport();
                // A top-level error is recorded first. Items after it are still read and may call
                // SetContext on the same report again.
                XmlNode errorNode = xml.SelectSingleNode("root/error");
                if (errorNode != null)
                {
                    ReportSettings errorResponse = new ReportSettings();
                    errorResponse.LoadFromXml(errorNode);
                    report.SetContext(errorResponse);
                }

                // Items are read in order. The first failed item stops the loop, so the items
                // after it are never read.
                foreach (XmlNode node in xml.SelectNodes("root/list/item"))
                {
                    bool isSuccess = node.SelectSingleNode("node").InnerText == ResourceStrings.grv(2000293146);
                    if (!isSuccess)
                    {
                        ReportSettings itemError = new ReportSettings();
                        itemError.LoadFromXml(node.SelectSingleNode("body/error"));
                        report.SetContext(itemError);
                        break;
                    }

                    // Any missing element or attribute here or below throws, and the outer catch
                    // turns the whole reply into an error report.
                    string reason = node.SelectSingleNode(ResourceStrings.grv(2000293174)).InnerText;

                    // An item whose method matches none of the four names below adds nothing to
                    // the report.
                    string currentMethod = node.Attributes["method"].Value;
                    if (currentMethod == this.method_settings)
                    {
                        XmlNode errorDataNode = node.SelectSingleNode("body/error");

                        string isVisible = errorDataNode.Attributes["has_email"].InnerText;
                        string isEnabled = errorDataNode.Attributes["has_phone"].InnerText;
                        string title = errorDataNode.Attributes["method"].InnerText;

                        ReportOptions2 response = new ReportOptions2();
                        // bool.Parse accepts only "True" or "False", in any case, so a value such
                        // as "1" ends in onError.
                        response.SetIsVisible(bool.Parse(isVisible));
                        response.SetIsEnabled(bool.Parse(isEnabled));
                        response.SetTitle(title);
                        report.SetContext(response);
                    }
                    else if (currentMethod == this.method_namedSetting)
                    {
                        string requestedAction = node.SelectSingleNode("body/args/reason").Attributes["method"].InnerText;

                        TextPair2 response = new TextPair2();
                        response.SetSecond(reason);
                        response.SetFirst(requestedAction);
                        report.SetContext(response);
                    }
                    else if (currentMethod == this.method_config)
                    {
                        List<string> _list = new List<string>();
                        foreach (XmlNode _node in node.SelectNodes("body/themes/theme"))
                        {
                            _list.Add(_node.Attributes["guid"].InnerText);
                        }

                        SelectionState response = new SelectionState();
                        response.SetSelectedItems(_list);
                        // A non-numeric value throws FormatException and ends in onError.
                        response.SetSelectedIndex(System.Convert.ToInt32(node.SelectSingleNode("body/has_any_themes").Attributes["value"].InnerText));
                        report.SetContext(response);
                    }
                    else if (currentMethod == this.method_list)
                    {
                        XmlNode body = node.SelectSingleNode("body");
                        // Only SendListRequest passes a spec. A list item in the reply to any
                        // other call leaves spec null and ends in onError.
                        ResponseSpec spec = requestBuilder as ResponseSpec;

                        XmlDocument responseXML = SaveExporter.WriteDocument(body, spec.GetParameterSource(), spec.GetParameterNames());
                        report.SetContext(responseXML);
                    }
                }

                callback(report);
            }
        }
        catch (Exception ex)
        {
            onError(ex, "throw from parseRawResponse", callback);
        }
    }

    /// <summary>
    /// Carries the request's document and theme list to the reply handler for list requests.
    /// </summary>
    private sealed class ResponseSpec
    {
        private List<string> parameterNames;
        private Document2 parameterSource;

        public List<string> GetParameterNames()
        {
            return this.parameterNames;
        }

        public void SetParameterNames(List<string> value)
        {
            this.parameterNames = value;
        }

        public Document2 GetParameterSource()
        {
            return this.parameterSource;
        }

        public void SetParameterSource(Document2 value)
        {
            this.parameterSource = value;
        }
    }
}
