/*
 * Declares entry points of the native dascomm.DLL as static P/Invoke methods, with no state of
 * their own. OpenComm returns a handle for a port number, every other call takes that handle, and
 * CloseComm releases it.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Daldara.BizPeri.Common.Utility
{
	/// <summary>
	/// 操作考勤机的方法
	/// </summary>
	public class KQUtil
	{
		//连接打开关闭
		[DllImport("dascomm.DLL", EntryPoint="OpenComm")]
		public static extern IntPtr OpenComm(int CommPort);

		[DllImport("dascomm.DLL", EntryPoint="CloseComm")]
		public static extern int CloseComm(IntPtr handle);

		//握手
		[DllImport("dascomm.DLL", EntryPoint="Hand_Shake_N")]
		public static extern int Hand_Shake_N(IntPtr handle, int Node_Addr);

		//设置获取考勤机时间
		[DllImport("dascomm.DLL", EntryPoint="Set_NodeTime")]
		public static extern int Set_NodeTime(IntPtr handle, StringBuilder datetime); //设置考勤机系统时间

		[DllImport("dascomm.DLL", EntryPoint="Get_NodeTime")]
		public static extern int Get_NodeTime(IntPtr handle, StringBuilder datetime); //获取考勤机系统时间

		//从考勤机获取记录
		[DllImport("dascomm.DLL", EntryPoint="Get_Curr_Record")]
		public static extern int Get_Curr_Record(IntPtr handle, int[] Node_Addr, StringBuilder RecordData); //获取考勤机当前记录
		/// <summary>
		/// Each StringBuilder is passed as a buffer for native code to fill, so the caller must
		/// give it enough capacity first.
		/// </summary>
		[DllImport("dascomm.DLL", EntryPoint="Get_Next_Record")]
		public static extern int Get_Next_Record(IntPtr handle, int[] Node_Addr, StringBuilder RecordData); //获取考勤机下一条记录
		

		/// <summary>
		/// Unlike the Get_*_Record pair, these take only the handle and return no record text
		/// through their arguments.
		/// </summary>
		[DllImport("dascomm.DLL", EntryPoint="GetRecord")]
		public static extern int GetRecord(IntPtr handle);    //获取考勤机记录
		[DllImport("dascomm.DLL", EntryPoint="GetNextRecord")]
		public static extern int GetNextRecord(IntPtr handle);
		[DllImport("dascomm.DLL", EntryPoint="Empty_Record")]
		public static extern int Empty_Record(IntPtr handle, int Node_Addr); //清空考勤机记录

		[DllImport("dascomm.DLL", EntryPoint="Clear_All_Data")]
		public static extern int Clear_All_Data(IntPtr handle); //清空考勤机数据：删除考勤机登记信息，清空记录
	}
}
