/*
 * Specifies DomainObjectValidationResult as a collector of ValidationResultItem entries. IsValid
 * is true only while nothing is registered, Register appends one item, and Merge appends a list
 * after the existing items. Each test starts from a fresh instance from createSUT, so no
 * registered items carry over between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;

namespace WelbeVo.StaffIntranet.Core.Test
{
	[TestFixture, Category("DomainObjectValidationResult spec")]
	public class When_performing_validation_against_domain_validation_result_object
	{
		[Test]
		public void Should_return_true_for_isvalid_when_no_result_items_are_registered()
		{
			DomainObjectValidationResult result = createSUT();
  
      			Assert.IsTrue(result.IsValid);
		}

        	[Test]
        	public void Should_return_false_for_isvalid_when_no_result_items_are_registered()
        	{
            		DomainObjectValidationResult result = createSUT();

            		// A single registered item is enough to make IsValid false.
            		result.Register(new ValidationResultItem("test", "msg"));

            		Assert.IsFalse(result.IsValid);
        	}

        	[Test]
        	public void Should_bring_back_correct_result_item_when_registered()
        	{
            		ValidationResultItem staticResultItem = new ValidationResultItem("test", "msg");

            		DomainObjectValidationResult result = createSUT();

            		result.Register(staticResultItem);

            		// The item comes back at index 0 as it was registered, with its ValidationId
            		// and Message unchanged from the constructor arguments.
            		Assert.AreEqual(staticResultItem, result.Results[0]);
            		Assert.AreEqual("test", result.Results[0].ValidationId);
            		Assert.AreEqual("msg", result.Results[0].Message);

        	}

        	[Test]
        	public void Should_add_extra_result_items_when_asked_to_merge()
        	{
            		ValidationResultItem result1 = new ValidationResultItem("test", "msg");
            		ValidationResultItem result2 = new ValidationResultItem("test2", "msg2");
            		ValidationResultItem result3 = new ValidationResultItem("test3", "msg3");

			IList<ValidationResultItem> results = new List<ValidationResultItem>();
			results.Add(result2);
			results.Add(result3);
            
			DomainObjectValidationResult initialResult = createSUT();

			initialResult.Register(result1);

			// Merge keeps existing items in front: result1 stays at index 0 and the two merged
			// items follow in list order at 1 and 2, giving a count of 3.
			initialResult.Merge(results);
	
			Assert.AreEqual(3, initialResult.Results.Count);
			Assert.AreEqual(result2, initialResult.Results[1]);
			Assert.AreEqual(result3, initialResult.Results[2]);
        	}

		private DomainObjectValidationResult createSUT()
		{
			return new DomainObjectValidationResult();
		}

	}
}
