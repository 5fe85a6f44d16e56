/*
 * The switched-on features; any feature absent from EnabledFeatures, which starts empty, is off.
 */
using System;

namespace JellyPhysics
{
    public class FeatureConfig
    {
        public Feature[] EnabledFeatures = new Feature[0];

        public bool IsEnabled(Feature feature)
        {
            return Array.IndexOf(EnabledFeatures, feature) >= 0;
        }
    }
}
