/*
 * Builds form-encoded POST requests for the Sprout message, stats and user servers, sends them,
 * and tracks each server's availability for the active profile. A caller gets a WWWForm from one
 * of the form builders, wraps its bytes with CreateServerRequest, then sends the request object.
 * SendSynchronousRequest fills in status and textResponse before it returns. SendAsyncRequest
 * hands off to AsyncRequestResponseHandler and then ReadAsyncResponse, which collect the body
 * chunk by chunk, and the request object carries all state between those steps. On Start the
 * manager computes a numeric app version, probes the servers and tells registered status listeners
 * the results.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Timers;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;

/// <summary>
/// Holds everything about one request across its send and response steps; the async callbacks get
/// it back through the IAsyncResult state.
/// </summary>
public class SproutServerRequest
{
    /// <summary>
    /// Size of each chunk read from the response stream and of the byte buffer created for async
    /// reads.
    /// </summary>
    public const int MAX_DATA_SIZE = 1024;
    public byte[]                       data;

    public WebRequest                   webRequest;                     //request object
    public WebResponse                  webResponse;                    //default object for response info
    public string                       textResponse;                   //string response for everything
    public int                          id;                             //request index

    public SproutServerType             destinationServer;              //server identification
    public SproutServerResponseHandler  responseHandler;                //handler for this request's result

    public SproutServerRequestStatus    status;                         //the status of the request

    public byte[]                       readBuffer;                     //buffer to read data into from listener thread
    public Stream                       responseStream;
    /// <summary>
    /// A Decoder keeps a partial multibyte UTF-8 sequence between calls, so a character split
    /// across two chunks still decodes correctly; this depends on each request having its own
    /// Decoder.
    /// </summary>
    public Decoder                      StreamDecode = Encoding.UTF8.GetDecoder();
}

[Serializable]
public class SproutServerManager : MonoBehaviour
{
    /// <summary>
    /// Used in milliseconds as the web request timeout and as the request stream's read and write
    /// timeouts for every request sent.
    /// </summary>
    public int                      connectionTestTimeout;
    public int                      messageTimeout;
    /// <summary>
    /// Index into serverProfiles used by every address, app name and status lookup, so it must be
    /// in range before any request is built.
    /// </summary>
    public int                      activeProfile;                  //The server to connect to
    [SerializeField]
    public ServerProfile[]          serverProfiles;
    private List<SproutServerRequest> requests;

    private int                     appVersionCode;                 //int computed from Application.version i.e. 1.1 = 101, 1.0.1.2 = 1012
    private List<SproutServerStatusListener> statusListeners;
    /// <summary>
    /// Being static, it gives ids that count up from 0 across every request created in the process.
    /// </summary>
    private static int              requestCount = 0;

    // Use this for initialization
    void Start()
    {
        // The lists may already exist because AddEventListener can run before Start and create
        // them.
        if (this.requests == null) this.requests = new List<SproutServerRequest>();
        if (this.statusListeners == null) this.statusListeners = new List<SproutServerStatusListener>();

        //Calculate app version code
        string[] versionParts = (CurrentBundleVersion.version).Split('.');
        for (int i = 0; i < versionParts.Length; i++)
        {
            int val = 0;
            // For n parts, every part except the last is multiplied by 10 to the power (2 + n - i
            // - 1), and the last by 1. For "1.2.3" that gives 1*10000 + 2*1000 + 3 = 12003.
            int multiplier = (i == versionParts.Length - 1) ? 1 : (int)Mathf.Pow(10, 2 + versionParts.Length - i - 1);
            // A part that is not an integer adds nothing to the code.
            if (int.TryParse(versionParts[i], out val))
            {
                this.appVersionCode += val * multiplier;
            }
        }

        //test server connections
        this.TestConnections();
    }
    // Update is called once per frame
    void Update() { }

    //Generic request form with app and device id fields
    public WWWForm CreateBasicRequestForm(string _command)
    {
        // Every form from here carries the command along with app, device, version, OS and model
        // fields taken from the active profile and SystemInfo.
        WWWForm form = new WWWForm();

        form.AddField("command", _command);
        form.AddField("app_name", this.serverProfiles[this.activeProfile].appName);
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        form.AddField("app_version", this.appVersionCode);
        form.AddField("os", SystemInfo.operatingSystem);
        form.AddField("device_model", SystemInfo.deviceModel);

        return form;
    }

    //Used to recover game save
    public WWWForm CreateSaveRecoveryForm()
    {
        WWWForm form = new WWWForm();
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        form.AddField("command", "recover_save");
        return form;
    }

    //Request to create a new account
    public WWWForm CreateRegisterRequestForm(string _username, string _password, string _email)
    {
        WWWForm form = new WWWForm();
        form.AddField("command", "register");
        form.AddField("username", _username);
        form.AddField("pw", _password);
        form.AddField("email", _email);
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        return form;
    }

    //Authenticate credentials
    public WWWForm CreateLoginRequestForm(string _username, string _password)
    {
        WWWForm form = new WWWForm();
        form.AddField("command", "login");
        form.AddField("username", _username);
        form.AddField("pw", _password);
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        return form;
    }

    //Send an email to admins
    public WWWForm CreateMessageToAdminsRequestForm(string _message, string _appName, bool _isReply = false, string _subject = "")
    {
        WWWForm form = new WWWForm();
        // The same builder serves new messages and replies, and the flag chooses both the command
        // and whether the subject is included.
        form.AddField("command", _isReply ? "send_reply" : "send_message");
        form.AddField("message", _message);
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        form.AddField("app_name", _appName);
        if(!_isReply) form.AddField("subject", _subject);
        form.AddField("app_version", appVersionCode);

        return form;
    }

    //Request to get all replies on a device basis
    public WWWForm CreateThreadRequestForm()
    {
        WWWForm form = new WWWForm();
        form.AddField("command", "get_direct_messages");
        form.AddField("app_name", this.serverProfiles[this.activeProfile].appName);
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        return form;
    }

    /// <summary>
    /// Only stamps the next id; nothing is sent until one of the Send methods is called.
    /// </summary>
    public static SproutServerRequest CreateServerRequest (byte[] _data, SproutServerType _serverTarget, SproutServerResponseHandler _responseHandler = null)
    {
        return new SproutServerRequest() { data = _data, destinationServer = _serverTarget, responseHandler = _responseHandler, id = requestCount++ };
    }

    // Call this to synchronously send the server request (WILL FREEZE GAME UNTIL THE REQUEST RETURNS SO BE CAREFUL)
    public void SendSynchronousRequest(SproutServerRequest _request)
    {
        // Only a request in NONE status is sent. Every path below changes the status, so a request
        // object is sent at most once.
        if (_request.status != SproutServerRequestStatus.NONE) return;

        try
        {
            //connect and prepare connection
            _request.webRequest = WebRequest.Create(this.GetURL(_request.destinationServer));
            _request.webRequest.Method = "POST";
            _request.webRequest.ContentType = "application/x-www-form-urlencoded";
            // ContentLength must match the number of bytes written to the request stream below.
            _request.webRequest.ContentLength = _request.data.Length;
            _request.webRequest.Timeout = this.connectionTestTimeout;

            //write data to request and close stream
            Stream dataStream = _request.webRequest.GetRequestStream();
            dataStream.ReadTimeout = this.connectionTestTimeout;
            dataStream.WriteTimeout = this.connectionTestTimeout;
            dataStream.Write(_request.data, 0, _request.data.Length);
            // Closing the request stream finishes the upload before GetResponse waits for the
            // reply.
            dataStream.Close();

            //get the response
            _request.webResponse = _request.webRequest.GetResponse();
            // SENT marks that the server answered; a failure while reading the body still ends in
            // FAILED.
            _request.status = SproutServerRequestStatus.SENT;

            //get the stream for the data, read to end and close streams
            dataStream = _request.webResponse.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            _request.textResponse = reader.ReadToEnd();
            reader.Close();
            dataStream.Close();
            _request.webResponse.Close();
            // FINISHED is set only after the whole body has been read and every stream is closed.
            _request.status = SproutServerRequestStatus.FINISHED;

            //pass response on to specified response handler
            if (_request.responseHandler != null) _request.responseHandler.OnRequestFinished(_request);
        }
        catch (UriFormatException ufe)
        {
            // BAD_URL means the profile address could not be parsed as a URI. The specific catches
            // must come before the general one, or C# rejects them as unreachable.
            _request.status = SproutServerRequestStatus.BAD_URL;
            _request.textResponse = ufe.Message;
        }
        catch (SocketException se)
        {
            // A SocketException maps to NO_CONNECTION. Other network errors, such as a
            // WebException, fall to the general catch and become FAILED.
            _request.status = SproutServerRequestStatus.NO_CONNECTION;
            _request.textResponse = se.Message;
        }
        catch (System.Exception e)
        {
            // The exception message becomes textResponse, which TestConnections logs when a probe
            // fails.
            _request.status = SproutServerRequestStatus.FAILED;
            _request.textResponse = e.Message;
        }
    }

    // Call this to asynchronously send a server request (will handle callbacks and responses for you)
    public void SendAsyncRequest(SproutServerRequest _request)
    {
        // Only a request still in NONE status is sent, as in the synchronous path.
        if (_request.status != SproutServerRequestStatus.NONE) return;

        try
        {
            //connect and prepare connection
            _request.webRequest = WebRequest.Create(this.GetURL(_request.destinationServer));
            _request.webRequest.Method = "POST";
            _request.webRequest.ContentType = "application/x-www-form-urlencoded";
            _request.webRequest.ContentLength = _request.data.Length;
            _request.webRequest.Timeout = this.connectionTestTimeout;

            //write data to request and close stream
            Stream dataStream = _request.webRequest.GetRequestStream();
            dataStream.ReadTimeout = this.connectionTestTimeout;
            dataStream.WriteTimeout = this.connectionTestTimeout;
            dataStream.Write(_request.data, 0, _request.data.Length);
            dataStream.Close();

            //Set up buffer for response
            _request.readBuffer = new byte[SproutServerRequest.MAX_DATA_SIZE];
            // The method returns right after BeginGetResponse, so the caller sees SENT and must
            // watch status for FINISHED or FAILED.
            _request.status = SproutServerRequestStatus.SENT;

            // Passing the request itself as the async state lets the static callbacks reach it.
            _request.webRequest.BeginGetResponse(new AsyncCallback(SproutServerManager.AsyncRequestResponseHandler), _request);
        }
        catch (UriFormatException ufe)
        {
            _request.status = SproutServerRequestStatus.BAD_URL;
            _request.textResponse = ufe.Message;
        }
        catch (SocketException se)
        {
            _request.status = SproutServerRequestStatus.NO_CONNECTION;
            _request.textResponse = se.Message;
        }
        catch (System.Exception e)
        {
            _request.status = SproutServerRequestStatus.FAILED;
            _request.textResponse = e.Message;
        }
    }

    //Called after getting the initial response stream
    public static void AsyncRequestResponseHandler(IAsyncResult _ar)
    {
        //Get AsyncState object back...
        SproutServerRequest request = (SproutServerRequest)_ar.AsyncState;

        //Stop if request was aborted
        if(request.status == SproutServerRequestStatus.CANCELLED)
        {
            // A request marked CANCELLED before the response arrived is ended as FAILED. Its web
            // objects are closed where present, and its handler is told so it can read the final
            // status.
            request.status = SproutServerRequestStatus.FAILED;
            request.webRequest.Abort();
            if (request.webResponse != null) request.webResponse.Close();
            if (request.responseStream != null) request.responseStream.Close();
            if (request.responseHandler != null) request.responseHandler.OnRequestFinished(request);
            return;
        }

        try
        {
            // EndGetResponse rethrows any error from the request, which the catch records as
            // FAILED. On success the response is kept on the request so ReadAsyncResponse can
            // close it at the end.
            request.responseStream = (request.webResponse = request.webRequest.EndGetResponse(_ar)).GetResponseStream();
            // Every read starts at offset 0 and overwrites the buffer, so each chunk must be
            // decoded before the next read is queued.
            request.responseStream.BeginRead(request.readBuffer, 0, SproutServerRequest.MAX_DATA_SIZE, new AsyncCallback(ReadAsyncResponse), request);
        }
        catch (System.Exception e)
        {
            request.status = SproutServerRequestStatus.FAILED;
            request.textResponse = e.Message;
        }
    }

    //Called when response is available
    public static void ReadAsyncResponse(IAsyncResult _ar)
    {
        //Get AsyncState object back...
        SproutServerRequest request = (SproutServerRequest)_ar.AsyncState;

        //Get the number of bytes read
        int bytesRead;
        try
        {
            // Any error ending the read leaves the request FAILED with the message, and no further
            // read is queued.
            bytesRead = request.responseStream.EndRead(_ar);
        }
        catch (System.Exception e)
        {
            request.status = SproutServerRequestStatus.FAILED;
            request.textResponse = e.Message;
            return;
        }

        // A read of 0 bytes marks the end of the body; a positive count is decoded, appended, and
        // followed by another read.
        if (bytesRead > 0)
        {
            char[] buffer = new char[SproutServerRequest.MAX_DATA_SIZE];
            // Decoding is limited to bytesRead because the buffer still holds older bytes past
            // that point.
            int len = request.StreamDecode.GetChars(request.readBuffer, 0, bytesRead, buffer, 0);
            string response = new string(buffer, 0, len);
            // textResponse is null on a new request, and concatenation treats null as empty, so
            // the first chunk becomes the whole string.
            request.textResponse += response;

            //call out our thing again, again and again until we're finished.
            request.responseStream.BeginRead(request.readBuffer, 0, SproutServerRequest.MAX_DATA_SIZE, new AsyncCallback(ReadAsyncResponse), request);
        }
        else
        {
            //We're done
            request.status = SproutServerRequestStatus.FINISHED;
            // On this path the response handler is not called; callers see FINISHED on the request
            // returned by the Send method.
            request.responseStream.Close();
            request.webResponse.Close();
        }
    }

    // Listening stuff
    public void AddEventListener(SproutServerStatusListener _listener)
    {
        // The list is created here when a listener registers before Start.
        if(this.statusListeners == null) this.statusListeners = new List<SproutServerStatusListener>();
        // The new listener gets the message and stats statuses straight away; the user server
        // status reaches listeners only through the broadcast at the end of TestConnections.
        this.statusListeners.Add(_listener);

        //Give the listener information we already have
        _listener.OnMessageServerStatusChange(this.serverProfiles[this.activeProfile].messageServerStatus);
        _listener.OnStatsServerStatusChange(this.serverProfiles[this.activeProfile].statsServerStatus);
    }

    public bool IsServerOnline(SproutServerType _server)
    {
        if (_server == SproutServerType.MESSAGE_SERVER) return this.serverProfiles[this.activeProfile].messageServerStatus == ServerStatus.AVAILABLE;
        else if (_server == SproutServerType.STATS_SERVER) return this.serverProfiles[this.activeProfile].statsServerStatus == ServerStatus.AVAILABLE;
        else if (_server == SproutServerType.USER_SERVER) return this.serverProfiles[this.activeProfile].userServerStatus == ServerStatus.AVAILABLE;

        // Any other server type counts as offline.
        return false;
    }

    /// <summary>
    /// Called from Start, so Start blocks on up to three requests. A server counts as available
    /// only if its request finishes and the reply is exactly "success".
    /// </summary>
    private void TestConnections()
    {
        WWWForm form = this.CreateBasicRequestForm("test_connection");
        // The same form bytes are reused for all three probes. Each probe gets a new request
        // because a request object is sent only once.
        SproutServerRequest request = SproutServerManager.CreateServerRequest(form.data, SproutServerType.MESSAGE_SERVER);
        this.SendSynchronousRequest(request);
        if (request.status == SproutServerRequestStatus.FINISHED && request.textResponse == "success")
        {
            this.serverProfiles[this.activeProfile].messageServerStatus = ServerStatus.AVAILABLE;
        }
        else
        {
            // Logs the failure text, which is either an exception message or the unexpected reply.
            Debug.Log(request.textResponse);
            this.serverProfiles[this.activeProfile].messageServerStatus = ServerStatus.UNAVAILABLE;
        }

        //Don't bother connecting to stat or user servers if the connection to message server failed...
        if (this.serverProfiles[this.activeProfile].messageServerStatus == ServerStatus.AVAILABLE)
        {
            request = SproutServerManager.CreateServerRequest(form.data, SproutServerType.STATS_SERVER);
            this.SendSynchronousRequest(request);
            if (request.status == SproutServerRequestStatus.FINISHED && request.textResponse == "success")
            {
                this.serverProfiles[this.activeProfile].statsServerStatus = ServerStatus.AVAILABLE;
            }
            else
            {
                Debug.Log(request.textResponse);
                this.serverProfiles[this.activeProfile].statsServerStatus = ServerStatus.UNAVAILABLE;
            }

            request = SproutServerManager.CreateServerRequest(form.data, SproutServerType.USER_SERVER);
            this.SendSynchronousRequest(request);
            if (request.status == SproutServerRequestStatus.FINISHED && request.textResponse == "success")
            {
                this.serverProfiles[this.activeProfile].userServerStatus = ServerStatus.AVAILABLE;
            }
            else
            {
                Debug.Log(request.textResponse);
                this.serverProfiles[this.activeProfile].userServerStatus = ServerStatus.UNAVAILABLE;
            }
        }
        else
        {
            // When the message server is unreachable, the other two servers are marked unavailable
            // without being contacted.
            this.serverProfiles[this.activeProfile].statsServerStatus = ServerStatus.UNAVAILABLE;
            this.serverProfiles[this.activeProfile].userServerStatus = ServerStatus.UNAVAILABLE;
        }

        //Broadcast to status listeners
        this.DispatchMessageServerStatus();
        // All three statuses are broadcast after probing, so any listener registered by then
        // receives the results.
        this.DispatchStatsServerStatus();
        this.DispatchUserServerStatus();
    }

    private void DispatchMessageServerStatus() { for (int i = 0; i < this.statusListeners.Count; i++) this.statusListeners[i].OnMessageServerStatusChange(this.serverProfiles[this.activeProfile].messageServerStatus); }

    private void DispatchStatsServerStatus() { for (int i = 0; i < this.statusListeners.Count; i++) this.statusListeners[i].OnStatsServerStatusChange(this.serverProfiles[this.activeProfile].statsServerStatus); }

    private void DispatchUserServerStatus() { for (int i = 0; i < this.statusListeners.Count; i++) this.statusListeners[i].OnUserServerStatusChange(this.serverProfiles[this.activeProfile].userServerStatus); }

    /// <summary>
    /// Any server type other than message or stats selects the user server address.
    /// </summary>
    private string GetURL(SproutServerType _serverType) { return (_serverType == SproutServerType.MESSAGE_SERVER) ? this.serverProfiles[this.activeProfile].messageServerAddress : (_serverType == SproutServerType.STATS_SERVER) ? this.serverProfiles[this.activeProfile].statsServerAddress : this.serverProfiles[this.activeProfile].userServerAddress; }
}
