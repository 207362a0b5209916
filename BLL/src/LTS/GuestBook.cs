/*
 * Maps one row of the GuestBook table for LINQ to SQL, with each Column attribute binding a
 * property to a same-named column and Id as the primary key.
 */
using System;
using System.Data.Linq.Mapping;

namespace LTS
{
    /// <summary>
    /// 留言表 GuestBook 的映射类
    /// </summary>
    [Table(Name = "GuestBook")]
    public class GuestBook
    {
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }

        [Column]
        public string UserName { get; set; }

        [Column]
        public string Message { get; set; }

        [Column]
        public DateTime PostTime { get; set; }

        [Column]
        public bool IsReplied { get; set; }

        [Column]
        public string Reply { get; set; }
    }
}
