/*
 * Plain data classes describing a ticket and its surroundings. A Ticket gathers a seller, a
 * shipment, a customer, two addresses and lists of products, payments, vouchers, discounts and
 * name/value custom data. Separate classes hold an error record and a license record with start
 * and end dates. No class here has logic or initializers, so every list and reference stays null
 * until assigned.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ElneTro.UI;
using ElneTro.UI.Component;
using ElneTro.UI.ViewModel;

namespace ElneTro.UI.Component.Hubos
{
    /// <summary>
    /// Free-form name/value pair attached to a ticket or product through their CustomDataList.
    /// </summary>
    public class CustomData
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
    public class Discount
    {
        public string Type { get; set; }
        public decimal Amount { get; set; }
    }

    public class HubosError
    {
        public int Id { get; set; }
        public int Code { get; set; }
        public string Message { get; set; }
        public string Description { get; set; }
        public string Trace { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public string Action { get; set; }
        public string Controller { get; set; }
        public string License { get; set; }
        public string UserId { get; set; }
    }

    public class License
    {
        public int Id { get; set; }
        public string Reference { get; set; }
        public int State { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public DateTime DateStart { get; set; }
        public DateTime DateEnd { get; set; }
    }

    public class Payment
    {
        public decimal Amount { get; set; }
        /// <summary>
        /// Nullable, unlike Amount, so "not provided" can be told apart from zero.
        /// </summary>
        public decimal? AmountReal { get; set; }
        public string Reference { get; set; }
        public string Info { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Also nullable; an unset value stays null instead of becoming 0.
        /// </summary>
        public decimal? AmountWithoutTax { get; set; }
    }

    public class Product
    {
        public decimal PriceUnit { get; set; }
        public decimal PriceUnitWT { get; set; }
        public string Reference { get; set; }
        public string CategoryReference { get; set; }
        public string Name { get; set; }
        public decimal Tax { get; set; }
        public string Custom { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Decimal rather than int, so fractional quantities such as 0.5 can be stored.
        /// </summary>
        public decimal Quantity { get; set; }
        /// <summary>
        /// Null unless assigned; iterate only after a null check.
        /// </summary>
        public List<CustomData> CustomDataList { get; set; }
    }

    public class Seller
    {
        public string Reference { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
    }

    public class Shipment
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Reference { get; set; }
        public int State { get; set; }
    }

    public class Ticket
    {
        public int Id { get; set; }
        public decimal Amount { get; set; }
        public decimal? AmountWithoutTax { get; set; }
        /// <summary>
        /// A single nullable amount, held apart from DiscountList; nothing here keeps the two in
        /// step.
        /// </summary>
        public decimal? Discount { get; set; }
        public string Reference { get; set; }
        public string ReferenceInfo { get; set; }
        /// <summary>
        /// Date and BookingDate are nullable while CreatedAt is not, so only CreatedAt falls back
        /// to DateTime.MinValue when unset.
        /// </summary>
        public DateTime? Date { get; set; }
        public DateTime? BookingDate { get; set; }
        public int? State { get; set; }
        public string Info { get; set; }
        public Address AddressDelivery { get; set; }
        public Address AddressInvoice { get; set; }
        public int? CustomerCount { get; set; }
        public Seller Seller { get; set; }
        public Shipment Shipment { get; set; }
        public Customer Customer { get; set; }
        /// <summary>
        /// Null until filled, like the other lists on Ticket.
        /// </summary>
        public List<Product> ProductList { get; set; }
        public List<Payment> PaymentList { get; set; }
        public List<Voucher> VoucherList { get; set; }
        public List<Discount> DiscountList { get; set; }
        public List<CustomData> CustomDataList { get; set; }
        public string OrderRef { get; set; }
        public string TicketReference { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? BookingAt { get; set; }
    }
}
