/*
 * Holds the shared state of the configuration program: a static main instance through which forms
 * reach each other, the resolved install and public directories, the open form instances, and the
 * business and data objects. The constructor only resolves the two directories through COBoxPath.
 * The business and data objects stay null until COInit is called. DeviceCfgForm reaches the CAN
 * bus through COBoxMainInstance.DeviceListFormInstance, so both must be assigned before that
 * dialog loads. COBoxPath reads the install directory from an INI file under the common
 * application-data folder, and builds the public path from the shared documents folder.
 */
using System;
using System.Text;
using System.Windows.Forms;
using COBox.COBox配置程序.业务层;
using COBox.COBox配置程序.数据层;
using I_Mdls;


namespace COBox.COBox配置程序.UI层
{
    public class COBoxCfg
    {
        // 主实例
        public static COBoxCfg COBoxMainInstance;

        // 共用目录
        public String SetupPath;        // XNET安装目录
        public String XNetPublicPath;   // XNet公共路径

        // 对应父站
        public const UInt32 Sub1_PeltaroId = 0x85134136;    // PLC端口。报文发往这个端口时，把我识别出来并分配给上级站处理。

        // 对应子站
        public const UInt32 Sub2_MasterDeviceId = 0x00140401;     // 将自身伪装为主站，并要求网络内的从站来连我。
        public const UInt32 Sub2_SlaveDeviceId = 0x00140402;     // 将自身伪装为从站，并要求网络内的主站来连我。

        // 窗体
        public COBoxConfigForm COBoxConfigFormInstance;
        public DeviceListForm DeviceListFormInstance;          // 设备列表窗口。
        public ObjMapForm ObjMapFormInstance;                  // 变量关联物理地址窗口。
        public ObjLinkForm ObjLinkFormInstance; 
        public SelectEdsFileForm SelectEdsFileFormInstance;              // EDS导入路径选择窗口。
        public EdsRepositoryForm EdsRepositoryFormInstance;                // EDS库文件窗口。
     
        // COBox配置程序业务处理类
        public Professions COProfessions;
     
        // 数据类
        public EdsCollection COData;

        // 构造
        public COBoxCfg()
        {
            // Both paths are resolved once, at construction, so later changes to the INI file are
            // not seen by this instance.
            SetupPath = COBoxPath.GetSetupPath();
            XNetPublicPath = COBoxPath.GetXNetPublicPath();
        }

        //初始化
        public void COInit()
        {
            //业务类实例
            COProfessions = new Professions();

            //数据类实例
            COData = new EdsCollection();
        }



    }// class COBoxCfg




    /// <summary>
    /// 目录操作类
    /// </summary>
    public class COBoxPath
    {
        /// <summary>
        /// The callers pass a 260-character buffer, the Win32 MAX_PATH, for the folder picked by
        /// the CSIDL value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shell32.dll")]
        private static extern bool SHGetSpecialFolderPath(
            IntPtr hwndOwner, [System.Runtime.InteropServices.Out] System.Text.StringBuilder lpszPath, int nFolder, bool fCreate);
        private const int CSIDL_COMMON_DOCUMENTS = 0x2e; //公共文档
        private const int CSIDL_COMMON_APPDATA = 0x23; //公共程序数据目录

        //这是读ini档案的api
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, Byte[] retVal, int size, string filePath);
        
        //获取安装目录
        public static String GetSetupPath()
        {
            System.Text.StringBuilder dir = new System.Text.StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, dir, CSIDL_COMMON_APPDATA, false);
            String rootDir = dir.ToString() + @"\XINJE\XNET";

            String setupPath = null;
            // The setup path is the serverPath key of the common section in config.ini under the
            // common application-data folder.
            String filePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                            + @"\XINJE\XNET\config.ini";
            Byte[] buf = new byte[65535];
            // With a null default, a missing file or key writes an empty string, and the method
            // then returns "". The size passed is GetUpperBound(0), which is 65534, one less than
            // the buffer length.
            int rv = GetPrivateProfileString("common", "serverPath", null, buf, buf.GetUpperBound(0), filePath);
            setupPath = System.Text.Encoding.GetEncoding(0).GetString(buf);
            // The buffer starts zero-filled and the API writes a NUL-terminated value, so cutting
            // at the first '\0' drops the unused tail; for example bytes 'C',':',0,0,… give "C:".
            setupPath = setupPath.Substring(0, setupPath.IndexOf('\0'));

            return setupPath;
        }//GetSetupPath()

        //获取XNet公共路径
        public static String GetXNetPublicPath()
        {
            System.Text.StringBuilder dir = new System.Text.StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, dir, CSIDL_COMMON_DOCUMENTS, false);
            // The folder is not created (fCreate is false), and nothing checks that it exists.
            return dir.ToString() + @"\XINJE\XNET";
        }//GetXNetPublicPath
    }
}
