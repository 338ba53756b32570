/*
 * Loads the TmNoWin row for a company number and exposes its ball values and a caption as public
 * strings for the page markup. Only on the first request does Page_Load open the connection from
 * MySqlConn, call ImageShow, and close the connection in finally. On postbacks the fields keep
 * their defaults of "0" and "".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
namespace WebTm.lt_s
{
	/// <summary>
	/// sub 的摘要说明。
	/// </summary>
	public partial class sub : System.Web.UI.Page
	{
		private OleDbConnection myConnection;

		/// <summary>
		/// mBallLenb holds the count of non-zero ball columns, and it stays "0" until a row is
		/// read.
		/// </summary>
		public string mBallLenb="0";
		public string mBallA = "0" ;
		public string mBallB = "0" ;
		public string mBallC = "0" ;
		public string mBallD = "0" ;
		public string mBallE = "0" ;
		public string mBallF = "0" ;
		public string mBall = "0" ;
		
		public string mLabShow = "";

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			myConnection=new OleDbConnection(Application["MySqlConn"].ToString());
			
			if (!Page.IsPostBack)
			{
			
				myConnection.Open ();
				try
				{
					ImageShow();
				}
				finally
				{
					myConnection.Close ();
				}
			}
			

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion
		
		private void ImageShow ()
		{
			string strCoNo = "";
			// A non-empty CoNo in the query string takes priority. Without one, the session CoNo
			// is required, or the user is redirected to logout.
			if (Request.QueryString["CoNo"] != null && Request.QueryString["CoNo"]!="")
			{
				strCoNo=Request.QueryString["CoNo"];
			}
			else if (Session["CoNo"]==null)
			{
				Response.Redirect ("../app/logout.aspx");
				return;
			}
			else
			{
				strCoNo=Session["CoNo"].ToString();

				// When CoNo comes from the session, the query runs only if Session["TMStop"] is
				// "stop". That session value must be set, because ToString is called on it.
				if (this.Page.Session["TMStop"].ToString() != "stop")
				{
					return;

				}
			}


	
			OleDbCommand cmd = new OleDbCommand("SELECT   sysid, tmwinno, tmwindate, tmwinName,  tmwinmemo, tmwinstart, tmwinend, CoNo, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, TmZmSum, TmZmDa, TmZmXa, TmZmHeda,TmZmSumda, TmZmSumxa, TmDate,Manageid, ManageName, ManageDate   FROM TmNoWin where CoNo = ? ",myConnection);
			// OleDb binds ? placeholders by position, so the order of added parameters matters,
			// not their names.
			cmd.Parameters.AddWithValue("@CoNo", strCoNo);
            OleDbDataReader dr = cmd.ExecuteReader();


			
			// Each row overwrites every field, so when several rows match, the last row read wins.
			while (dr.Read())
			{
				int iLen = 0;
				// Blank values are not counted, while non-numeric text makes int.Parse throw. For
				// example, 5, 12, 0, "", 33, 8, 40 gives iLen = 5.
				if (dr["TmZma"].ToString().Trim().Length!=0 && int.Parse(dr["TmZma"].ToString())!=0) {iLen++;}
				if (dr["TmZmb"].ToString().Trim().Length!=0 && int.Parse(dr["TmZmb"].ToString())!=0) {iLen++;}
				if (dr["TmZmc"].ToString().Trim().Length!=0 && int.Parse(dr["TmZmc"].ToString())!=0) {iLen++;}
				if (dr["TmZmd"].ToString().Trim().Length!=0 && int.Parse(dr["TmZmd"].ToString())!=0) {iLen++;}
				if (dr["TmZme"].ToString().Trim().Length!=0 && int.Parse(dr["TmZme"].ToString())!=0) {iLen++;}
				if (dr["TmZmf"].ToString().Trim().Length!=0 && int.Parse(dr["TmZmf"].ToString())!=0) {iLen++;}
				if (dr["TmZm"].ToString().Trim().Length!=0 && int.Parse(dr["TmZm"].ToString())!=0) {iLen++;}
                DateTime Tm = DateTime.Parse(dr["tmwindate"].ToString());
				// The caption combines the draw name, the current time converted through ClsGetNow
				// for the TimeZone setting, and tmwindate, both formatted as MM-dd HH:mm.
				mLabShow = "现场直播 第" + dr["tmwinName"].ToString() + "期  祝您中奖!</br>香港时间:" + ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("MM-dd HH:mm") + "   开奖时间:" + Tm.ToString("MM-dd HH:mm");
				mBallLenb=iLen.ToString();
				mBallA=dr["TmZmA"].ToString();
				mBallB=dr["TmZmB"].ToString();
				mBallC=dr["TmZmC"].ToString();
				mBallD=dr["TmZmD"].ToString();
				mBallE=dr["TmZmE"].ToString();
				mBallF=dr["TmZmF"].ToString();
				mBall=dr["TmZm"].ToString();
			}
			// The reader is closed here, and the connection is closed afterwards by Page_Load's
			// finally block.
			dr.Close ();
		}



		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
		}




	}
}
