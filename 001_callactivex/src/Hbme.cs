using System;
using System.Runtime.InteropServices;


namespace cn.norvenex.callnotify
{
    public class Hbme
    {
        /*--------------------------------------------发送命令函数--------------------------------------------*/

        //初始化通话管理设备
        //串口操作所需参数如下：
        //
        //"COM2"    通讯端口
        //115200     波特率
        //01
        //
        //USB设备操作参数设置
        //NULL      默认为NULL即可
        //115200    波特率
        //01        该参数没有意义
        //函数成功返回TRUE,失败将返回FALSE
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern bool HBME_InitDev(String com, int baudrate, int st);
        //检查设备状态
        //返回状态如下：
        // 0          默认值，表示当前没有来电
        // 1+＋线路号＋＋来电号码  表示线路有来电呼入
        // 2+＋线路号＋＋呼出号码  表示应用程序有拨打电话
        // 4          没有摘机
        // 5          已经摘机
        // 12+＋线路号＋＋接听号码  表示当前线路通话中
        // 13+＋线路号＋＋被叫号码  表示当前线路被叫
        //注意，HBME_CheckDev函数可以连续调用，当下一次状态发生变化的时候才会返回数值，否则一直返回1，2，3，或者4
        //当检测到来电后，一定要调用HBME_ClearCheckState清空标志
        //如果出错返回-1
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_CheckDev();
        //获取线路号
        //该函数作为保留函数对最新通话管理设备(接口线路号)或更新固件的通话管理设备（内部接口线路号）无效
        //返回指定的线路号，范围1-8，如果无法获取，返回0
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_GetLine();
        //关闭当前使用的通话管理串口或USB设备
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern void HBME_CloseDev();
        //清除设备中当前的检测状态
        //每次调用完HBME_CheckDev后一定要调用HBME_ClearCheckState清空当前状态，否则下次仍然返回1，2，3，或者4，造成程序图标不能删除
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern void HBME_ClearCheckState();

        /*--------------------------------------------一些获取函数  --------------------------------------------*/

        //枚举通话管理设备
        //如果出错,返回值为－1；
        //成功返回查找到的设备数量
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_EnumDevices();
        //获取设备序列号
        //index： 设备序列号
        //如果设备通话管理设备已经更新固件则能获取数据，且序列号以字符串形式返回;
        //如果设备通话管理设备未更新固件，则返回NULL
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern string HBME_GetDeviceSerialNum(int index);
        //获取设备端口
        //index: 设备序列号
        //主要用于返回已经连接的设备USB名称或者COM口名称
        //返回字符串形式的设备通讯端口
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern string HBME_GetDevicePort(int index);
        //获取设备所支持的最大线路数
        //index:
        //返回值小于0表示出错
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_GetDeviceLines(int index);
        /**************************应用处理过程中的状态获取函数***********************/
        //在通话管理设备中始终存放着最新的来电号码、日期和线路
        //判断返回值是否为1或者2或者12或者13后可以使用

        //来电查询或者话机主机接口 
        // 1+线路号+来电号码  表示线路有来电呼入
        //获取硬件设备上来电号码
        //如果获取到则返回号码否则返回NULL
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern string HBME_GetCallPhoneNum();

        //获取来电时间，布防时间
        //返回来电时间和掌机上报警的时间，
        //如果出错返回NULL
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern string HBME_GetCallPhoneDate();
        //获取来电的线路号或者话机主机的号码
        //返回线路号为接口对应的线路号码
        //其他情况为线路
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_GetCallPhoneLineNum();
        //获取当前线路被叫的号码
        // 13+线路号+被叫号码  表示当前线路被叫 
        //返回值说明：返回被叫时对方拨打的号码
        //出错返回NULL
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern string HBME_GetCalledPhoneNum();
        //获取当前被叫线路
        //返回为当前的线路
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_GetCalledPhoneLineNum();
        //获取当前线路被叫的状态，
        //返回值说明： 0  当前线路没有对方没有拿起电话
        //             其他 返回当前对方实际拿起的线路号
        //出错返回NULL
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_GetCalledPhoneState();
        //获取被叫的日期
        //返回1+线路号+被叫号码  表示当前线路被叫
        //出错返回NULL
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern string HBME_GetCalledPhoneDate();
        //获取对方按下DTMF的数值
        //0-9的ASCII
        // -1 出错
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_GetRemoteDTMF();
        //获取主动接听的线路号码
        //12+线路号+接听号码 表示当前线路通话中
        //出错返回NULL
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern string HBME_GetDialedPhoneNum();
        //获取主动接听的线路时间
        //返回线路接听电话的时间
        //出错返回NULL
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern string HBME_GetDialedPhoneDate();
        //应用程序正在使用的线路
        //None（等于0）类型为CALL_NONE，返回类型为NONE，表示没有线路被使用
        //CALL_IN1（等于1）类型为CALL_IN_1，返回类型为线路1，表示线路1被使用
        // CALL_IN2～CALL_IN8 1～7 类型为CALL_IN_2～CALL_IN_8 依次返回线路
        // CALL_IN_AND_VOXICE（等于8）类型为CALL_IN_AND_VOXICE，返回类型为线路8，不常用
        //CALL_INTERNAL_A  （等于9）类型为CALL_INTERNAL_A，返回类型为分机线路A， 用于双向寻呼接口和内外话机接口
        //CALL_INTERNAL_B  （等于10）类型为CALL_INTERNAL_B，返回类型为分机线路B，用于内外话机接口
        //CALL_INTERNAL_C  （等于11）类型为CALL_INTERNAL_C，返回类型为分机线路C，用于内外话机接口
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_GetDialedPhoneLineNum();
        ///应用程序正在使用线路状态
        // 0 没有状态
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_GetDialedPhoneState();

        //获取当前应用（话机）拨打电话的呼出号码
        //描述：    13+线路号+被叫的号码   表示当前线路被叫 
        //返回值说明：返回当前应用呼出的号码
        //出错返回NULL
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern string HBME_GetDialingPhoneNum();
        //获得当前应用（话机）拨打电话的呼出时间
        //返回值说明：  返回值；1、当前应用程序的通话时间       
        //              2、话机占机时间(话机模式)
        //              3、应用程序无任何拨打拿起模式时返回NULL
        //出错返回NULL
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern string HBME_GetDialingPhoneDate();
        //获取当前应用占用的线路号
        //返回值说明：返回当前应用占用的线路号
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_GetDialingPhoneLineNum();
        /*--------------------------------------------设备的记录控制函数--------------------------------------------*/
        //三个函数的返回值均一样
        // u16 不为0 录音成功
        // u16 = 0   没有硬盘空间录音
        // u16 = -1  录制结束后生成的WAV文件头出错
        // u16 = -2  没有从Codec获取到录音数据

        //开始录音函数
        //第一个参数为线路号
        //第二个参数为保存文件名，文件为WAV格式
        //如果本地线程空间已满，则返回0
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_StartRecord(int line, string file);
        //停止录音函数
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern void HBME_StopRecord(int line);

        //暂停录音函数
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern void HBME_PauseRecord(int line);
        //恢复录音函数
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern void HBME_ResumeRecord(int line);

        //拒接来电
        //返回值：已经采取的操作
        //返回0表示当前线程上没有来电
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_RejectLine(int line);

        //拨打电话
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern void HBME_Dial(int line, string num, int sz);

        //挂机电话
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern void HBME_SoftPutDown(int line);


        /********************以下为录制控制操作函数**************/
        //启动留言
        //参数描述    第一个参数类型：U8   接口线路号
        //返回值说明： 返回0表示没有留言
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_StartExtRecord(int line);
        //停止留言
        //参数描述    第一个参数类型：U8   接口线路号
        //返回值说明： 返回 0  开始 
        //           返回 1  停止
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_StopExtRecord(int line);

        //删除设备中留言号码第一段录音
        //参数描述    (1)第一个参数类型：U8   接口线路号 
        //返回值说明： 返回   0    删除成功  
        //           返回  1    设备没有回连  
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_EraseExtFirstRecord(int line);

        //删除掌机号码中当前录音
        //参数描述    (1)第一个参数类型：U8   接口线路号 
        //返回值说明： 返回   0    删除成功  
        //           返回  1    设备没有回连  
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_EraseExtCurrentRecord(int line);

        //删除掌机号码中所有录音
        //参数描述    (1)第一个参数类型：U8   接口线路号 
        //返回值说明： 返回   0    删除成功  
        //           返回  1    设备没有回连  
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_EraseExtAllRecord(int line);

        //从Num号开始指定播放录音
        /*
        (1)第一个参数类型：U8 		接口线路号
        (2)第二个参数类型：U8           从几号开始播
        */
        //返回值说明： 返回 0 播放开始；
        //            返回 1 当前有录音播放； 
        //            返回 2 设备没有连接；
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_PlayExtRecordByNum(int line, int num);
        //播放下一段录音
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_PlayNextExtRecord(int line);
        //播放所有录音
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_PlayAllExtRecord(int line);
        //停止播放
        [DllImport("hbme", CallingConvention = CallingConvention.StdCall)]
        public static extern int HBME_StopPlayExtRecord(int line);
   
       

    }
}
