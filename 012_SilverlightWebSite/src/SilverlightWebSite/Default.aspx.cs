/*
 * Gives a Silverlight player its start-up settings. Each handler replaces the control's
 * InitParameters with a comma-separated list of key=value pairs: a media file name, a title,
 * whether an effect is on, an effect type, a file type and an image base path. The first request
 * sets a default video. Each image-button click then overwrites that string on postback, so the
 * page renders with the chosen clip. The control property is the only state these methods share.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.Caching;
using RalvaNo.WebApp.Utilities;

namespace SilverlightWebSite
{
	public partial class index : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			// The default is set only on the first request. On a postback, the click handlers run
			// after Page_Load and supply their own string, so the default does not replace the
			// chosen clip here.
			if (!IsPostBack)
			{
				GarsabexSilverlight.InitParameters = "FileName=CreaToon.wmv,FileTitle=GARSABEX Informatics Solutions,IsEffect=False,EffectType=0,FileType=Video,ImageFile=http://www.ixvazo.example/silverlight/";
			}
		}

		/// <summary>
		/// Every handler hard-codes one complete parameter string. Only FileName, FileTitle and
		/// FileType differ between them; IsEffect, EffectType and ImageFile stay the same.
		/// </summary>
		protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
		{
			GarsabexSilverlight.InitParameters = "FileName=Masks.wmv,FileTitle=GARSABEX Informatics Solutions,IsEffect=False,EffectType=0,FileType=Video,ImageFile=http://www.ixvazo.example/silverlight/";
		}
		protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
		{
			// The audio files (.mp3, .wma) are marked FileType=Music, while the .wmv clips use
			// Video.
			GarsabexSilverlight.InitParameters = "FileName=EmNhoAnhNhieuHon.mp3,FileTitle=GARSABEX Informatics Solutions,IsEffect=False,EffectType=0,FileType=Music,ImageFile=http://www.ixvazo.example/silverlight/";
		}
		protected void ImageButton3_Click(object sender, ImageClickEventArgs e)
		{
			GarsabexSilverlight.InitParameters = "FileName=NHUDADAUYEU.wma,FileTitle=DAM VINH HUNG,IsEffect=False,EffectType=0,FileType=Music,ImageFile=http://www.ixvazo.example/silverlight/";
		}
		protected void ImageButton6_Click(object sender, ImageClickEventArgs e)
		{
			GarsabexSilverlight.InitParameters = "FileName=WindowsMedia.wmv,FileTitle=SAMPLE ARTIST,IsEffect=False,EffectType=0,FileType=Video,ImageFile=http://www.ixvazo.example/silverlight/";
		}
		protected void ImageButton5_Click(object sender, ImageClickEventArgs e)
		{
			GarsabexSilverlight.InitParameters = "FileName=NiceDay.wmv,FileTitle=SAMPLE ARTIST,IsEffect=False,EffectType=0,FileType=Video,ImageFile=http://www.ixvazo.example/silverlight/";
		}
		protected void ImageButton4_Click(object sender, ImageClickEventArgs e)
		{
			GarsabexSilverlight.InitParameters = "FileName=Danh-mat.mp3,FileTitle=SAMPLE ARTIST,IsEffect=False,EffectType=0,FileType=Music,ImageFile=http://www.ixvazo.example/silverlight/";
		}
		protected void ImageButton10_Click(object sender, ImageClickEventArgs e)
		{
			GarsabexSilverlight.InitParameters = "FileName=Tien-dua.mp3,FileTitle=SAMPLE ARTIST,IsEffect=False,EffectType=0,FileType=Music,ImageFile=http://www.ixvazo.example/silverlight/";
		}
		protected void ImageButton7_Click(object sender, ImageClickEventArgs e)
		{
			GarsabexSilverlight.InitParameters = "FileName=Xin-loi-tinh-yeu.mp3,FileTitle=SAMPLE ARTIST,IsEffect=False,EffectType=0,FileType=Music,ImageFile=http://www.ixvazo.example/silverlight/";
		}
		protected void ImageButton8_Click(object sender, ImageClickEventArgs e)
		{
			GarsabexSilverlight.InitParameters = "FileName=Happy-new-year.mp3,FileTitle=SAMPLE ARTIST,IsEffect=False,EffectType=0,FileType=Music,ImageFile=http://www.ixvazo.example/silverlight/";
		}
		protected void ImageButton11_Click(object sender, ImageClickEventArgs e)
		{
			GarsabexSilverlight.InitParameters = "FileName=Hello.mp3,FileTitle=SAMPLE ARTIST,IsEffect=False,EffectType=0,FileType=Music,ImageFile=http://www.ixvazo.example/silverlight/";
		}
		protected void ImageButton12_Click(object sender, ImageClickEventArgs e)
		{
			// This string is identical to the first-load default, so this button brings the player
			// back to the starting video.
			GarsabexSilverlight.InitParameters = "FileName=CreaToon.wmv,FileTitle=GARSABEX Informatics Solutions,IsEffect=False,EffectType=0,FileType=Video,ImageFile=http://www.ixvazo.example/silverlight/";
		}
	}
}
