/*
 * Builds paging markup for list pages from the current request. GetPageIndex reads the page number
 * from the query string. PageHtml turns a current page and a page count into a row of links. Each
 * link reuses the current query string with the page key replaced, so both methods must use the
 * same key for the links to round-trip.
 */
using System;
using System.Web;

namespace WebHelper.Pages
{
	/// <summary>
	/// Pagination 的摘要说明。
	/// </summary>
	public class Pagination
	{
        #region 获得当前页码
        /// <summary>
        /// 获得当前页码
        /// </summary>
        /// <returns></returns>
        public static int GetPageIndex()
        {     
            int pageIndex;        
            string requestPageIndex = HttpContext.Current.Request.QueryString["page"];
            int.TryParse(requestPageIndex, out pageIndex);
            // TryParse leaves 0 for a missing or non-numeric value, and 0 maps to page 1; negative
            // numbers pass through unchanged.
            return pageIndex == 0 ? 1 : pageIndex;
        }
        #endregion

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="pageIndex">页码</param>
        /// <param name="pageCount">总共的页数</param>
        /// <param name="prepareURL">路径</param>
        /// <param name="keyPage">key</param>
        /// <returns></returns>
        public static string PageHtml(int pageIndex, int pageCount, string prepareURL, string keyPage)
        {
            #region 获取当前页的urlPath地址
            //获取当前地址
            prepareURL = Request.GetQueryStringUrl(keyPage);
            #endregion

            //进行分页代码显示功能处理
            string StrHtml = "<a href=" + prepareURL + keyPage + "=1 >首页</a>";
            if (pageIndex == 1) StrHtml = StrHtml;
            else StrHtml = StrHtml + "&nbsp;&nbsp;<a href=" + prepareURL + keyPage + "=" + Convert.ToString(pageIndex - 1) + " >上一页</a>";
            // The window holds up to five numbers starting two before the current page, pulled
            // back so it ends at the last page and never starts below 1; e.g. page 9 of 10 gives
            // 7, clamped to 6, showing 6 to 10.
            int i = pageIndex - 2;
            if (i > pageCount - 4) i = pageCount - 4;
            if (i < 1) i = 1;
            for (int j = 0; j < 5; j++)
            {
                if (i == pageIndex)
                    StrHtml = StrHtml + "&nbsp;&nbsp;<a href=" + prepareURL + keyPage + "=" + i.ToString() + " ><font color=red>" + i.ToString() + "</font></a>";
                else
                    StrHtml = StrHtml + "&nbsp;&nbsp;<a href=" + prepareURL + keyPage + "=" + i.ToString() + " >" + i.ToString() + "</a>";
                i = i + 1;
                if (i > pageCount) break;
            }
            // The trailing ellipsis link to the last page appears only when more than five pages
            // exist and the current page is more than two from the end.
            if ((pageIndex < (pageCount - 2)) && (pageCount > 5))
                StrHtml = StrHtml + "&nbsp;...&nbsp;<a href=" + prepareURL + keyPage + "=" + pageCount + " >" + pageCount + "</a>";
            if (pageIndex < pageCount)
            {
                int nextpage = pageIndex + 1;
                StrHtml = StrHtml + "&nbsp;&nbsp;<a href=" + prepareURL + keyPage + "=" + Convert.ToString(nextpage) + " >下一页</a>";
            }
            // Fewer than two pages yields no markup at all.
            if (pageCount < 2) StrHtml = "";
            return StrHtml;
        }
	}
}
