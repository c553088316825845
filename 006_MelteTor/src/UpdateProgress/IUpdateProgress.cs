/*
 * Defines one device type's update steps. Every step after SetProtocol reports an UpdateErr, and
 * CheckModelVersionInfo also returns detail text. InitLogFuc hands over the callbacks for log
 * lines, the progress maximum and the progress value.
 */
using System;
using MelteTor.Communication;
using MelteTor.Data;

namespace MelteTor.UpdateProgress
{
    /// <summary>
    /// 一类设备的升级流程：MainProgress 按顺序调用 SetProtocol、LoadDataFile、ShakeHands、CheckModelVersionInfo、DownloadData
    /// </summary>
    interface IUpdateProgress
    {
        E_ProgressType progressType { get; }

        void InitLogFuc(Action<string> showLog, Action<int> setPgValueMax, Action<int> reportPgValue);

        bool SetProtocol(ICommProtocol protocol, E_CommMode commMode);

        UpdateErr LoadDataFile(string file);

        UpdateErr ShakeHands();

        UpdateErr CheckModelVersionInfo(out string detailInfo);

        UpdateErr DownloadData();
    }
}
