/*
 * Blocking wrappers that turn the proxy's callback-based read and write requests into synchronous
 * calls, plus helpers that judge a response's status codes. Each wrapper copies the request struct
 * into its result and splits Address into high and low 16-bit halves. It then builds a package
 * whose completion callback stores the response and releases a wait object, sends the package, and
 * waits up to a timeout. Result then records one of four outcomes: a send failure, a missing
 * callback, a response of the wrong type, or the PackageVerify verdict on the response codes.
 */
using Nova.Message.Common;
using System.Threading;
using System.Threading.Tasks;

namespace ServerProxy
{
    public static class ServiceProxyExpansion
    {

        #region Function Public

        public static SdkReadRequestData ReadDataSynchronize(this IServiceProxy proxy, SdkReadRequestData requst)
        {
            // The unstarted Task serves as a one-shot signal. The callback starts it, the empty
            // action completes, and task.Wait returns true.
            Task task = new Task(() => { });
            {
                // The Sdk request types are structs, so result is a copy. The caller's variable is
                // unchanged, and only the returned value carries ReadData and Result.
                SdkReadRequestData result = requst;
                // Example: an Address of 0x00120034 gives addressHigh 0x0012 and addressLow
                // 0x0034, because the ushort cast keeps only the low 16 bits.
                ushort addressHigh = (ushort)(requst.Address >> 16);
                ushort addressLow = (ushort)requst.Address;
                PackageBase response = null;
                // The byte casts keep only the low 8 bits, so a SenderIndex of 300 is sent as 44,
                // and ConnextIndex is cut to 16 bits.
                PackageRequestReadData pack = new PackageRequestReadData(requst.COM, (byte)254, (byte)(requst.SenderIndex), (byte)requst.Device, (byte)requst.PortIndex, (ushort)requst.ConnextIndex,
                                                                                                                    addressHigh, addressLow, (byte)0, requst.MaxWaitTime, "ReadDataSynchronize", requst.ReadLength, null, new CompletePackageRequestEventHandler(
                                                    (object sender, CompletePackageRequestEventArgs e) =>
                                                    {
                                                        response = e.Request;
                                                        // Calling Start on a task that was already started
                                                        // throws. This check lets a repeated callback that
                                                        // arrives after completion do nothing.
                                                        if (!task.IsCompleted)
                                                        {
                                                            task.Start();
                                                        }
                                                    }));
                if (!proxy.SendRequestReadData(pack))
                {
                    result.ReadData = null;
                    result.Result = RequestResult.SendFail;
                    return result;
                }
                // The wait here is fifteen times MaxWaitTime milliseconds, so a MaxWaitTime of
                // 1000 allows up to 15000 ms; the other three wrappers wait MaxWaitTime itself.
                if (task.Wait(requst.MaxWaitTime * 15) == false)
                {
                    result.ReadData = null;
                    result.Result = RequestResult.NoComplateEvent;
                    return result;
                }
                // A null response and a response of another package type both end as
                // ResponseTypeError.
                PackageRequestReadData resPack = response as PackageRequestReadData;
                if (resPack == null)
                {
                    result.ReadData = null;
                    result.Result = RequestResult.ResponseTypeError;
                    return result;
                }
                // ReadData and BasePackage are filled from the response even when PackageVerify
                // reports a failure code.
                result.ReadData = resPack.Data;
                result.Result = PackageVerify(resPack);
                result.BasePackage = resPack;
                return result;
            }
        }

        public static SdkReadRequestFile ReadFileSynchronize(this IServiceProxy proxy, SdkReadRequestFile requst)
        {
            // Here a ManualResetEvent is used as the signal. Set may be called any number of
            // times, and WaitOne(MaxWaitTime, false) waits MaxWaitTime milliseconds.
            ManualResetEvent mevent = new ManualResetEvent(false);
            {
                SdkReadRequestFile result = requst;
                ushort addressHigh = (ushort)(requst.Address >> 16);
                ushort addressLow = (ushort)(requst.Address);
                PackageBase response = null;
                PackageRequestReadFile pack = new PackageRequestReadFile(requst.COM, (byte)254, (byte)requst.SenderIndex, (byte)requst.Device, (byte)requst.PortIndex, (ushort)requst.ConnextIndex,
                                                                                                                    addressHigh, addressLow, (byte)0, requst.MaxWaitTime, "ReadFileSynchronize", requst.ReadLength, requst.ReadFilePath,null, new CompletePackageRequestEventHandler(
                    (object sender, CompletePackageRequestEventArgs e) =>
                        {
                            response = e.Request;
                            mevent.Set();
                        }));
                if (!proxy.SendRequestReadFile(pack))
                {
                    // Each failure path clears ReadFilePath, so the requested path is not handed
                    // back as if a file had been read.
                    result.ReadFilePath = null;
                    result.Result = RequestResult.SendFail;
                    return result;
                }
                if (mevent.WaitOne(requst.MaxWaitTime, false) == false)
                {
                    result.ReadFilePath = null;
                    result.Result = RequestResult.NoComplateEvent;
                    return result;
                }
                PackageRequestReadFile resPack = response as PackageRequestReadFile;
                if (resPack == null)
                {
                    result.ReadFilePath = null;
                    result.Result = RequestResult.ResponseTypeError;
                    return result;
                }
                result.ReadFilePath = resPack.FileNameWithPath;
                result.Result = PackageVerify(resPack);
                return result;
            }
        }

        public static SdkWriteRequestData WriteDataSynchronize(this IServiceProxy proxy, SdkWriteRequestData requst)
        {
            Task task = new Task(() => { });
            {
                SdkWriteRequestData result = requst;
                ushort addressHigh = (ushort)(requst.Address >> 16);
                ushort addressLow = (ushort)requst.Address;
                PackageBase response = null;
                PackageRequestWriteData pack = new PackageRequestWriteData(requst.COM, (byte)254, (byte)(requst.SenderIndex), (byte)(requst.Device), (byte)requst.PortIndex, (ushort)requst.ConnextIndex,
                                                                                                                    addressHigh, addressLow, (byte)0, requst.MaxWaitTime, "WriteDataSynchronize", false, requst.WriteData, requst.WriteLength, null, new CompletePackageRequestEventHandler(
                                                    (object sender, CompletePackageRequestEventArgs e) =>
                                                    {
                                                        response = e.Request;
                                                        // This relies on a single callback per package,
                                                        // since Task.Start throws when the task has already
                                                        // been started.
                                                        task.Start();
                                                    }));
                if (!proxy.SendRequestWriteData(pack))
                {
                    result.Result = RequestResult.SendFail;
                    return result;
                }
                if (task.Wait(requst.MaxWaitTime) == false)
                {
                    result.Result = RequestResult.NoComplateEvent;
                    return result;
                }
                PackageRequestWriteData resPack = response as PackageRequestWriteData;
                if (resPack == null)
                {
                    result.Result = RequestResult.ResponseTypeError;
                    return result;
                }
                // Writes report only Result; no data or package is copied back into the request.
                result.Result = PackageVerify(resPack);
                return result;
            }
        }

        public static SdkWriteRequestFile WriteFileSynchronize(this IServiceProxy proxy, SdkWriteRequestFile requst)
        {
            ManualResetEvent mevent = new ManualResetEvent(false);
            {
                SdkWriteRequestFile result = requst;
                ushort addressHigh = (ushort)(requst.Address >> 16);
                ushort addressLow = (ushort)requst.Address;
                PackageBase response = null;
                // WriteDataSynchronize passes WriteData and WriteLength at this position, while
                // this call passes WriteFilePath and a literal 0, so the request's WriteLength is
                // not sent.
                PackageRequestWriteFile pack = new PackageRequestWriteFile(requst.COM, (byte)254, (byte)(requst.SenderIndex), (byte)(requst.Device), (byte)requst.PortIndex, (ushort)requst.ConnextIndex,
                                                                                                                    addressHigh, addressLow, (byte)0, requst.MaxWaitTime, "WriteFileSynchronize", false, requst.WriteFilePath, 0, null, new CompletePackageRequestEventHandler(
                                                    (object sender, CompletePackageRequestEventArgs e) =>
                                                    { response = e.Request; mevent.Set(); }));
                if (!proxy.SendRequestWriteFile(pack))
                {
                    result.Result = RequestResult.SendFail;
                    return result;
                }
                if (mevent.WaitOne(requst.MaxWaitTime, false) == false)
                {
                    result.Result = RequestResult.NoComplateEvent;
                    return result;
                }
                PackageRequestWriteFile resPack = response as PackageRequestWriteFile;
                if (resPack == null)
                {
                    result.Result = RequestResult.ResponseTypeError;
                    return result;
                }
                result.Result = PackageVerify(resPack);
                return result;
            }
        }

        /// <summary>
        /// Ignores proxy and checks the raw fields. It returns true only when AckCode, CommResult
        /// and PackResult are all zero.
        /// </summary>
        public static bool PackageVerify(this IServiceProxy proxy, Nova.Message.Common.PackageBase package)
        {
            if (package.AckCode == (byte)0 && package.CommResult == 0 && package.PackResult == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The wrappers' single-argument PackageVerify calls resolve to this overload. A nonzero
        /// AckCode or PackResult, or a CommResult other than Success, maps to ACK_TimeOut, so the
        /// caller cannot tell which check failed.
        /// </summary>
        public static RequestResult PackageVerify(this Nova.Message.Common.PackageBase package)
        {
            if (package.AckCode == (byte)0 && package.CommResult == Nova.IO.Port.CommResults.Success && package.PackResult == 0)
                return RequestResult.ACK_OK;
            else
                return RequestResult.ACK_TimeOut;
        }

        /// <summary>
        /// True only for ACK_OK; every other RequestResult, SendFail included, gives false.
        /// </summary>
        public static bool RequestResultVerify(this RequestResult requestResult)
        {
            if (requestResult == RequestResult.ACK_OK)
                return true;
            else
                return false;
        }

        #endregion
    }
}
