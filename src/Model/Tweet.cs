/*
 * Plain data for one tweet with its user, text, image source and publish time.
 */
using System;

namespace SOLNEVEL.Model
{
    public class Tweet
    {
        public string Username { get; set; }
        public string Message { get; set; }
        public string ImageSource { get; set; }
        public DateTime PublishedDate { get; set; }
    }
}
