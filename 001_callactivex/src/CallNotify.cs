/*
 * Wraps the native hbme telephony library in a COM-visible user control that a host can call into.
 * CheckDevice enumerates devices and, on first success, opens the first device's port at BAUDRATE2
 * and clears its check state. The initialed flag, shared by all methods, records whether that
 * opening worked. GetCallInfo polls the device state and encodes it as a code, "&", then line,
 * number and time joined by "$". Dial, hang-up and the recording methods each call CheckDevice
 * before forwarding to the matching native call.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace cn.norvenex.callnotify
{
	[GuidAttribute("19ABB952-8E95-4cce-B8CF-1F0AA213BB8C")]
    // 通话管理控件
    public partial class CallNotify : UserControl, IObjectSafety
    {
        /// <summary>
        /// Created by the designer code inside the components container, shown as visible, with its
        /// icon loaded from resources.
        /// </summary>
        private NotifyIcon notifyIcon;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set only from HBME_InitDev's result in CheckDevice and cleared when GetCallInfo sees
        /// state 4. While it is false, each CheckDevice call retries initialisation.
        /// </summary>
        private bool initialed = false;
        public CallNotify()
        {
            InitializeComponent();
            


        }

        /// <summary>
        /// The components container owns notifyIcon, so disposing it here also removes the tray
        /// icon before the base control is released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设备检测
        /// </summary>
        /// <returns>
        /// -1：无设备。1：检测到了设备
        /// </returns>
        public int CheckDevice()
        {
            //枚举通话管理设备
            int devCount = Hbme.HBME_EnumDevices();
            // Both zero devices and an enumeration error (-1) return -1 here, and initialed is
            // left unchanged.
            if (devCount < 1)
            {
                return -1;
            }

            // The check state is cleared even when HBME_InitDev returns false. The method still
            // returns 1 in that case, because only the device count decides the result.
            if (!initialed)
            {
                //获取第一个设备的通讯端口
                string comPort = Hbme.HBME_GetDevicePort(0);
                //初始化通话管理设备，失败时下次调用再初始化
                initialed = Hbme.HBME_InitDev(comPort, BAUDRATE2, 1);
                //清空设备中的来电查询状态
                Hbme.HBME_ClearCheckState();
            }

            return 1;
        }

        /// <summary>
        /// get the call information
        /// </summary>
        /// <returns>
        /// 如果出错，则直接返回错误代码
        /// 1+＋线路号&呼入号码&呼入号码时间
        /// 2+＋线路号&呼出号码&呼出号码时间
        /// 4+＋挂机
        /// 5+＋摘机
        /// 12+＋线路号&接听号码&接听号码时间
        /// 13+＋线路号&被叫号码&呼出号码时间
        /// </returns>
        public string GetCallInfo()
        {
            // The return value of CheckDevice is ignored, so HBME_CheckDev is polled even when no
            // device was found.
            if (!initialed)
            {
                CheckDevice();                
            }
            
            string result;
            
            //检查设备当前的各种状态
            int state = Hbme.HBME_CheckDev();
          
            if (state == 1)   // 有电话打入
            {
                string callPhone = Hbme.HBME_GetCallPhoneNum();       //获得来电的电话号码
                string callTime = Hbme.HBME_GetCallPhoneDate();       //获得来电时间
               int callLine = Hbme.HBME_GetCallPhoneLineNum();      //来电的线路号
                result = "1&"+callLine+"$"+callPhone+"$" + callTime;
            }
            
            else if (2 == state)   //获得当前应用（话机）拨打电话的呼出号码
            {
                string dialingPhone = Hbme.HBME_GetDialingPhoneNum();     //呼出的拨打号码
                string dialingTime = Hbme.HBME_GetDialingPhoneDate();    // 呼出的拨打时间
                int diallingLine = Hbme.HBME_GetDialingPhoneLineNum();     //呼出的线路，对应外线接口线路号
                result = "2&"+diallingLine+"$"+dialingPhone +"$"+ dialingTime;
            }
            else if (4 == state)   //挂机
            {
                // The flag is reset before closing the device, so the next call to any method goes
                // through HBME_InitDev again.
                initialed = false;
                Hbme.HBME_CloseDev();
                result = "4&";
            }
            else if (5 == state)   //摘机
            {
                result = "5&";
            }
            else if (12 == state)   // 应用接听了呼入
            {
                string listenPhone = Hbme.HBME_GetDialedPhoneNum();        //接听的号码
                string listenTime = Hbme.HBME_GetDialedPhoneDate();        //接听时间
                int listenLine = Hbme.HBME_GetDialedPhoneLineNum();             //接听的线路
                result = "12&" + listenLine + "$" + listenPhone +"$"+ listenTime;
            }
            else if (13 == state)   //被叫状态，只有通话管理卡带有外部电话接口的才有被叫状态
            {
                string calledPhone = Hbme.HBME_GetCalledPhoneNum();    //呼出的拨打号码
                string calledTime = Hbme.HBME_GetCalledPhoneDate();    // 呼出的拨打时间
                int calledLine = Hbme.HBME_GetCalledPhoneLineNum();    //呼出的线路，对应是外线接口线路号
                result = "13&" + calledLine + "$" + calledPhone + "$"+calledTime;
            }
            else
            {
                // Every other state is returned as its bare number followed by "&", so state 0
                // gives "0&".
                result = state + "&";
            }

            //清除设备中的来电查询状态
            //这一句很重要，一定要加！
            Hbme.HBME_ClearCheckState();

            return result;
        }

        /// <summary>
        /// make a call
        /// </summary>
        /// <param name="line">
        /// 线路
        /// </param>
        /// <param name="phoneNum">
        /// 电话号码
        /// </param>
        /// <param name="size">
        /// 长度
        /// </param>
        public void Dial(int line,string phoneNum,int size)
        {
            // Nothing from the native dial call is reported back to the caller.
            CheckDevice();
            Hbme.HBME_Dial(line, phoneNum, size);
        }


        /// <summary>
        /// hang up
        /// </summary>
        /// <param name="line">
        /// 线路
        /// </param>
        public void SoftPutDown(int line)
        {
            CheckDevice();
            Hbme.HBME_SoftPutDown(line);
        }

        /// <summary>
        /// start record
        /// </summary>
        public int StartRecord(int line,string filePath)
        {
            CheckDevice();
            // The native return code is passed through unchanged.
            return Hbme.HBME_StartRecord(line, filePath);
        }

        /// <summary>
        /// stop
        /// </summary>
        public void StopRecord(int line)
        {
            CheckDevice();
            Hbme.HBME_StopRecord(line);
        }

        /// <summary>
        /// pause
        /// </summary>
        public void PauseRecord(int line)
        {
            CheckDevice();
            Hbme.HBME_PauseRecord(line);
        }

        /// <summary>
        /// resume
        /// </summary>
        public void ResumeRecord(int line)
        {
            CheckDevice();
            Hbme.HBME_ResumeRecord(line);
        }



      

        // Methods
        public void GetInterfacceSafyOptions(int riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            // Both masks get the same value for every riid, so the supported options and the
            // enabled options always match.
            pdwSupportedOptions = 1;
            pdwEnabledOptions = 1;
        }

        /// <summary>
        /// The requested options are ignored and no error is raised, so every request the host
        /// makes succeeds.
        /// </summary>
        public void SetInterfaceSafetyOptions(int riid, int dwOptionsSetMask, int dwEnabledOptions)
        {
        }

        /// <summary>
        /// Empty Load handler, wired up by the designer code.
        /// </summary>
        private void CallNotify_Load(object sender, EventArgs e)
        {
        }

        private static int BAUDRATE1 = 9600;
        /// <summary>
        /// This is the rate that CheckDevice passes to HBME_InitDev.
        /// </summary>
        private static int BAUDRATE2 = 460800;
    }
}
