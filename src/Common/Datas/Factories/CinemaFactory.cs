/*
 * Looks up movie pages in the Cinemas collection by their Link, the field Cinema takes from Data;
 * MongoContext builds one over its Cinemas collection.
 */
using System.Collections.Generic;
using Common.SharedObject.Cinemas;
using MongoDB.Driver;

namespace Common.Datas.Factories
{
    public class CinemaFactory
    {
        private readonly IMongoCollection<Cinema> _collection;

        public CinemaFactory(IMongoCollection<Cinema> collection)
        {
            _collection = collection;
        }

        /// <summary>
        /// The movies whose link is one of urls.
        /// </summary>
        public List<Cinema> GetMovieFromCacheByUrls(List<string> urls)
        {
            // A $in filter on Link: an empty list finds nothing, links with no stored page are
            // left out, and the order is the server's, not that of urls.
            return _collection.Find(Builders<Cinema>.Filter.In(a => a.Link, urls)).ToList();
        }

        public List<Cinema> GetCinemaForUserByUrls(List<string> urls)
        {
            return GetMovieFromCacheByUrls(urls);
        }

        public Cinema GetCinemaByUrl(string url)
        {
            return _collection.Find(a => a.Link == url).FirstOrDefault();
        }
    }
}
