/*
 * Reads one page of cinema news from the News collection, sorted on Date.
 */
using System.Collections.Generic;
using Common.SharedObject.ENews;
using MongoDB.Driver;

namespace Common.Datas.Factories
{
    public class NewsCollectionFactory
    {
        private readonly IMongoCollection<News> _collection;

        public NewsCollectionFactory(IMongoCollection<News> collection)
        {
            _collection = collection;
        }

        /// <summary>
        /// News, newest first.
        /// </summary>
        public List<News> GetNews(int skip, int limit)
        {
            // Skip and limit apply after the sort, so GetNews(20, 10) gives the 21st to 30th
            // newest.
            return _collection.Find(FilterDefinition<News>.Empty).SortByDescending(a => a.Date).Skip(skip).Limit(limit).ToList();
        }
    }
}
