/*
 * Turns a data source into an array of print image sources.
 */
using Telririo.Common.PrintingX.Model;

namespace Telririo.Common.PrintingX.Conversion
{
	public interface IPrintImageProvider<in TImageDataSource>
    {

        IPrintImageSource[] ProvideImage(TImageDataSource data);
        
    }
}
