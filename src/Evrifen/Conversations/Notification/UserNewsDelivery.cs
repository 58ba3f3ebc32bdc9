/*
 * Sends one user a news digest. It loads news and filters and sorts it, then lets UserNewsFactory
 * match the items against the user's movies. It posts up to ten items along with the computed
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.ENews;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using FacebookHttpLib;

namespace Evrifen.Conversations.Notification
{
    public class UserNewsDelivery
    {
        private readonly UserConversations _user;

        public UserNewsDelivery(UserConversations user)
        {
            _user = user;
        }

        public void Sent()
        {
            List<string> images = new List<string>()
            {
                "http://assets.allocine.fr/skin-v1.1.1.31/img/spacer.png"
            };

            var news = MongoContext.Instance.NewsCollectionFactory.GetNews(0,1000);
            // With no news at all, delivery ends before any movie lookup or post.
            if (!news.Any())
                return;

            var movies = MongoContext.Instance.CinemaFactory.GetMovieFromCacheByUrls(_user.Movies.GetLinks());
            // Keeps items that have at least one image, no image equal to a listed URL, a date
            // within the last seven days and a link, ordered newest first; for example, an item
            // dated eight days ago is dropped.
            var userNewsFactory = new UserNewsFactory(news.Where(a => a.Images != null && a.Images.Any() && a.Images.All(b => images.All(c => c != b)))
                .Where(a=>a.Date>DateTime.Now.AddDays(-7)).Where(a => !Utility.IsNullOrEmpty(a.Link)).OrderByDescending(a => a.Date).ToList(), _user,movies);
            userNewsFactory.Compute();

            var userNewsFacebookModel = new BatchConversation.Notifications.News.UserNewsFacebookModel(_user, userNewsFactory.Text,
                userNewsFactory.UserNews.Take(10).ToList());
            var model = userNewsFacebookModel.GetModel();

            var facebookApiHandler = new FacebookApiHandler();
            // The result of this post is not read, so Sent returns without checking whether
            // delivery succeeded.
            facebookApiHandler.PostRequest(model);
        }
    }
}
