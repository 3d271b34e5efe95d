/*
 * Property metadata that carries a SampleMetadataOptions value alongside the default value. The
 * options are fixed at construction and can only be read afterwards.
 */
using System.Windows;

namespace OBDATEC
{
    public class SampleMetadata : FrameworkPropertyMetadata
    {
        private SampleMetadataOptions _options;

        public SampleMetadata(object defaultValue, SampleMetadataOptions options)
            : base(defaultValue)
        {
            _options = options;
        }

        public SampleMetadataOptions Options
        {
            get { return _options; }
        }
    }
}
