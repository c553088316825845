/*
 * Runs one firmware update for a chosen device type. It keeps one IUpdateProgress instance per
 * supported type, a communication protocol built by InitProtocol, and three UI callbacks for log
 * text, progress maximum and progress value. DeviceAutoUpdate picks the instance whose
 * progressType matches and passes it the callbacks and protocol. It then takes that instance
 * through fixed steps: open the port, load the data file, shake hands, check model and version,
 * and download. Each step is logged, and the run stops at the first error. InitProtocol must come
 * before DeviceAutoUpdate or StopUpdate, because both read the protocol field it sets.
 */
using System;
using System.Collections.Generic;
using MelteTor.Common;
using MelteTor.Communication;
using MelteTor.Data;
namespace MelteTor.UpdateProgress
{
    class MainProgress
    {
        private ICommProtocol _protocol;

        /// <summary>
        /// Static, yet rebuilt by every constructor, so each new MainProgress replaces the
        /// instances that the static TryGetProgress searches.
        /// </summary>
        private static List<IUpdateProgress> _progressLst;

        private Action<string> _showLog;

        private Action<int> _setPgValueMax;

        private Action<int> _reportPgValue;

        internal MainProgress
            (Action<string> showLog
            , Action<int> setPgValueMax
            , Action<int> reportPgValue
            )
        {
            // TryGetProgress returns the first entry with a matching progressType, so this order
            // decides which one wins if two entries share a type.
            _progressLst = new List<IUpdateProgress>() {
                    new ServoUpdate.ServoUpdateProgress(),
                    new PLCUpdate.PLCUpdateProgress(),
                    new LogisticsDriverUpdate.LDUpdataProgress(),
                    new StepDriverUpdate.SDUpdateProgress(),
                    new VFDUpdate.EtherCAT.VFDEtherCATProgress(),
                    new ServoMotorUpdate.ServoMotorUpdateProgress(),
                    new VFDUpdate.CANopen.VFDCANopenProgress(),
                    new ServoPanelUpdate.ServoPanelUpdateProgress()
                };

            this._showLog = showLog;
            this._setPgValueMax = setPgValueMax;
            this._reportPgValue = reportPgValue;
        }

        /// <summary>
        /// Serial transport; the progress type is passed through to the serial protocol object.
        /// </summary>
        internal void InitProtocol(string portName, int baudRate, E_ProgressType type)
        {
            this._protocol = new CommProtocol_DoNetSerialPort(portName, baudRate, type);
        }

        /// <summary>
        /// 初始化网口
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="type"></param>
        internal void InitProtocol(string ip, E_ProgressType type)
        {
            // LD devices use TCP straight to the given address. Every other type first gets a
            // local address in the device's network segment and applies that network
            // configuration, then uses UDP.
            if (type == E_ProgressType.LD)
            {
                this._protocol = new CommProtocol_EtherNet_TCP(ip);
            }
            else
            {
                string localIpAddr;
                string remoteIpAddr;

                NetWorkSetting.GetIpInSameNetworkSegment(ip, false, out localIpAddr, out remoteIpAddr);

                // The two callbacks log the start and end of the IP change through _showLog.
                NetWorkSetting.SetNetWorkConfig(localIpAddr, remoteIpAddr, 
                    () =>
                    {
                        this._showLog.Invoke(UpdateProgress.UpdateNotify.StartSetIP);
                    },
                    () =>
                    {
                        this._showLog.Invoke(UpdateProgress.UpdateNotify.EndSetIP);
                    }
                );

                this._protocol = new CommProtocol_EtherNet_UDP(ip);
            }
        }

        /// <summary>
        /// Returns true only when every step returns UpdateErr.None. The first failing step logs
        /// its error text and returns false. An exception from any step closes the connection, logs
        /// the exception message and returns false.
        /// </summary>
        internal bool DeviceAutoUpdate(string dataFile, E_CommMode commMode, E_ProgressType type)
        {
            // These wrappers skip logging when _showLog is null. InitLogFuc, however, receives the
            // raw delegate.
            Action<UpdateErr> showUpdateErrInfo = (err) =>
            {
                if (this._showLog != null)
                {
                    this._showLog(Common.MultiLanguage.ErrString(err));
                }
            };

            // Used only for the model/version check, so the error line also shows the version
            // string the device reported, for example "error text：V1.2".
            Common.Action<UpdateErr, string> showUpdateErrDetailInfo = (err, detailInfo) =>
            {
                if (this._showLog != null)
                {
                    this._showLog(string.Format("{0}：{1}", MultiLanguage.ErrString(err), detailInfo));
                }
            };

            //显示日志的委托
            Action<string> showMsg = (info) =>
            {
                if (this._showLog != null)
                {
                    this._showLog(info);
                }
            };

            try
            {
                UpdateErr updateErr;                

                IUpdateProgress progress;
                if (!TryGetProgress(type, out progress))
                {
                    showUpdateErrInfo(UpdateErr.UnSupportFileType);
                    return false;
                }

                progress.InitLogFuc(this._showLog, this._setPgValueMax, this._reportPgValue);

                showMsg(UpdateProgress.UpdateNotify.CommSet);

                //配置通讯端口。失败则退出。
                if (!progress.SetProtocol(this._protocol, commMode))
                {
                    showUpdateErrInfo(UpdateErr.FailToOpenComPort);
                    return false;
                }

                showMsg(UpdateProgress.UpdateNotify.CommSuccess);

                showMsg(UpdateProgress.UpdateNotify.LoadDataFile); 

                //加载更新包。
                updateErr = progress.LoadDataFile(dataFile);

                if (updateErr != UpdateErr.None)
                {
                    showUpdateErrInfo(updateErr);
                    return false;
                }

                showMsg(UpdateProgress.UpdateNotify.LoadSuccess);

                showMsg(UpdateProgress.UpdateNotify.ShakeHands);

                //与下位机握手。
                updateErr = progress.ShakeHands();

                if (updateErr != UpdateErr.None)
                {
                    showUpdateErrInfo(updateErr);
                    return false;
                }

                showMsg(UpdateProgress.UpdateNotify.ConnectSuccess);

                showMsg(UpdateProgress.UpdateNotify.CheckModelVersionInfo); 

                //校验型号。
                string curVersion;
                updateErr = progress.CheckModelVersionInfo(out curVersion);

                if (updateErr != UpdateErr.None)
                {
                    showUpdateErrDetailInfo(updateErr, curVersion);
                    return false;
                }

                showMsg(UpdateProgress.UpdateNotify.CheckSuccess);

                updateErr = progress.DownloadData();

                if (updateErr != UpdateErr.None)
                {
                    showUpdateErrInfo(updateErr);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {               
                // Closes the connection before reporting, so a failed run does not leave the port
                // open for the next attempt.
                this._protocol.DisConnect();

                showMsg(e.Message);
                return false;
            }
        }

        private static bool TryGetProgress(E_ProgressType  progressType, out IUpdateProgress progress)
        {
            // Find gives null when no entry matches, so the method returns false and the caller
            // reports UnSupportFileType.
            progress = _progressLst.Find(p => p.progressType == progressType);
            return progress != null;
        }

        /// <summary>
        /// Always disconnects first. The later steps depend on the type: LD also tries to leave
        /// boot mode and restores the network settings changed by InitProtocol, while PLC resets
        /// the stored IP pair.
        /// </summary>
        internal void StopUpdate(E_ProgressType type)
        {
            this._protocol.DisConnect();

            if (type == E_ProgressType.LD)
            {
                // The cast gives null when the protocol is not the TCP one, and in that case
                // QuitBoot is skipped.
                CommProtocol_EtherNet_TCP eth = this._protocol as CommProtocol_EtherNet_TCP;
                if (eth != null)
                {
                    eth.QuitBoot();
                }

                // 关闭网口，还原IP设置
                NetWorkSetting.RecoverNetWorkConfig();
            }
            else if (type == E_ProgressType.PLC) 
            {
                // Puts Appconfig's local and remote addresses back to these fixed values.
                Common.Appconfig.LocalIP = "192.168.6.2";
                Common.Appconfig.RemoteIP = "192.168.6.6";
            }
        }
    }
}
