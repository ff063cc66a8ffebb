/*
 * Annotation subtype whose Clone gives a shallow copy that shares the Data and tags references.
 */
using System;

namespace Torritix.MineLia.Mobile.Domain.Shared
{
    public class ArticleItem : Annotation
    {
        public Object Clone()
        {
            return MemberwiseClone();
        }
    }
}
