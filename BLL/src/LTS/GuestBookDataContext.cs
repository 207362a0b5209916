/*
 * Connects to the guest book database through LINQ to SQL. The constructor builds a connection
 * from the GuestBookConnectionString setting's provider factory, and the GuestBook table is mapped
 * from the entity's attributes.
 */
using System.Configuration;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace LTS
{
    /// <summary>
    /// 留言本的 DataContext，连接取自配置文件中的连接字符串 GuestBookConnectionString
    /// </summary>
    public class GuestBookDataContext : DataContext
    {
        /// <summary>
        /// One mapping source, shared by every instance.
        /// </summary>
        private static readonly MappingSource mappingSource = new AttributeMappingSource();

        public GuestBookDataContext()
            : base(CreateConnection(ConfigurationManager.ConnectionStrings["GuestBookConnectionString"]), mappingSource)
        {
        }

        public Table<GuestBook> GuestBook
        {
            get { return GetTable<GuestBook>(); }
        }

        private static DbConnection CreateConnection(ConnectionStringSettings settings)
        {
            // The provider comes from the setting's providerName. A missing setting or an
            // unregistered provider throws here.
            DbConnection conn = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection();
            conn.ConnectionString = settings.ConnectionString;
            return conn;
        }
    }
}
