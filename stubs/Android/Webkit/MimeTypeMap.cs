// Stand-in for the Android host: MimeTypeMap, the MIME types of the file kinds the app handles.
using System.Collections.Generic;
using System.Linq;

namespace Android.Webkit
{
}
