/*
 * Reads and writes users in the UserConversations collection. Parent is not stored, so GetItems
 * relinks each loaded user's liked elements to it, while users from GetUsersAsContact are not
 * relinked.
 */
using System.Collections.Generic;
using Common.SharedObject.Conversations;
using MongoDB.Driver;

namespace Common.Datas.Factories
{
    public class UserConversationFactory
    {
        private readonly IMongoCollection<UserConversations> _collection;

        public UserConversationFactory(IMongoCollection<UserConversations> collection)
        {
            _collection = collection;
        }

        /// <summary>
        /// Every stored user, its liked elements linked back to it.
        /// </summary>
        public List<UserConversations> GetItems()
        {
            var users = _collection.Find(FilterDefinition<UserConversations>.Empty).ToList();
            users.ForEach(a => a.SetupAsParent());
            return users;
        }

        public void UpdateUser(UserConversations user)
        {
            // Replaces the whole document with the same Id and inserts nothing if none matches;
            // stored fields the class lacks are ignored on reading, so they are gone after this.
            _collection.ReplaceOne(a => a.Id == user.Id, user);
        }

        public List<UserConversations> GetUsersAsContact(List<string> ids)
        {
            return _collection.Find(Builders<UserConversations>.Filter.In(a => a.Id, ids)).ToList();
        }
    }
}
