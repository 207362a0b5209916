/*
 * Reads, adds, answers and deletes guest book entries through one shared LINQ to SQL context; each
 * write submits at once.
 */
using System;
using System.Linq;
using LTS;

namespace BLL
{
    public class GuestBook
    {
        private GuestBookDataContext ctx = new GuestBookDataContext();

        public IOrderedQueryable<LTS.GuestBook> GetAllGuestBook()
        {
            // Deferred query; it runs when enumerated, newest PostTime first.
            return from s in ctx.GuestBook orderby s.PostTime descending select s;
        }

        public LTS.GuestBook GetGuestBook(Guid id)
        {
            var ss = from s in ctx.GuestBook where s.Id == id select s;
            // Throws unless exactly one row matches the id.
            return ss.Single();
        }

        /// <summary>
        /// 插入数据的方法
        /// </summary>
        public void Add(LTS.GuestBook gb)
        {
            ctx.GuestBook.InsertOnSubmit(gb);
            ctx.SubmitChanges();
        }


        public void Update(LTS.GuestBook gb)
        {
            // Only Reply is copied from gb; the stored row is marked replied, and its other fields
            // stay as they were.
            LTS.GuestBook gbb = GetGuestBook(gb.Id);
            gbb.IsReplied = true;
            gbb.Reply = gb.Reply;
            ctx.SubmitChanges();
        }

        public void Delete(Guid Id)
        {
            LTS.GuestBook gb = ctx.GuestBook.SingleOrDefault(s => s.Id == Id);
            // An unknown id is ignored rather than throwing.
            if (gb == null) return;
            ctx.GuestBook.DeleteOnSubmit(gb);
            ctx.SubmitChanges();
        }


    }
}
