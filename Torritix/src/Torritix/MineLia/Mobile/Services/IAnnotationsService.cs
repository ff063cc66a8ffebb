/*
 * Async lookup of the annotations for one page of an issue.
 */
using Torritix.MineLia.Mobile.Domain.Shared;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Torritix.MineLia.Mobile.Services
{
	public interface IAnnotationsService
	{
		Task<List<Annotation>> GetAnnotationsByPage(int issueId,int page);
	}
}
