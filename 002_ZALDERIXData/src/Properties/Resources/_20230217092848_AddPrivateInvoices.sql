-- Invoices kept as AO44 invoices marked private (GovernmentPrivate = 1) become private invoices:
-- their page charges become the transcript amount, their deposit, refund and tax move to the private columns.
UPDATE "Invoices"
SET "Discriminator" = 'PrivateInvoice',
    "Private_TranscriptAmount" = coalesce((SELECT coalesce(p."Ordinary_OriginalPages" * p."Ordinary_OriginalPrice", 0) + coalesce(p."Ordinary_FirstPages" * p."Ordinary_FirstPrice", 0) + coalesce(p."Ordinary_SecondPages" * p."Ordinary_SecondPrice", 0) + coalesce(p."Day14_OriginalPages" * p."Day14_OriginalPrice", 0) + coalesce(p."Day14_FirstPages" * p."Day14_FirstPrice", 0) + coalesce(p."Day14_SecondPages" * p."Day14_SecondPrice", 0) + coalesce(p."Expedited_OriginalPages" * p."Expedited_OriginalPrice", 0) + coalesce(p."Expedited_FirstPages" * p."Expedited_FirstPrice", 0) + coalesce(p."Expedited_SecondPages" * p."Expedited_SecondPrice", 0) + coalesce(p."Day3_OriginalPages" * p."Day3_OriginalPrice", 0) + coalesce(p."Day3_FirstPages" * p."Day3_FirstPrice", 0) + coalesce(p."Day3_SecondPages" * p."Day3_SecondPrice", 0) + coalesce(p."Daily_OriginalPages" * p."Daily_OriginalPrice", 0) + coalesce(p."Daily_FirstPages" * p."Daily_FirstPrice", 0) + coalesce(p."Daily_SecondPages" * p."Daily_SecondPrice", 0) + coalesce(p."Hourly_OriginalPages" * p."Hourly_OriginalPrice", 0) + coalesce(p."Hourly_FirstPages" * p."Hourly_FirstPrice", 0) + coalesce(p."Hourly_SecondPages" * p."Hourly_SecondPrice", 0) + coalesce(p."Realtime_OriginalPages" * p."Realtime_OriginalPrice", 0) + coalesce(p."Realtime_FirstPages" * p."Realtime_FirstPrice", 0) + coalesce(p."Realtime_SecondPages" * p."Realtime_SecondPrice", 0) FROM "PagePriceGroups" p WHERE p."PagePriceInvoiceId" = "Invoices"."Id"), 0),
    "Private_TranscriptAmount_ItemDescription" = "TranscriptDescription",
    "Private_AttendanceFeeAmount" = coalesce((SELECT p."MiscCharge" FROM "PagePriceGroups" p WHERE p."PagePriceInvoiceId" = "Invoices"."Id"), 0),
    "Private_AttendanceFeeAmount_ItemDescription" = (SELECT p."MiscDescription" FROM "PagePriceGroups" p WHERE p."PagePriceInvoiceId" = "Invoices"."Id"),
    "PrivateInvoice_AdditionalTax" = "AdditionalTax",
    "PrivateInvoice_Deposit" = "Deposit",
    "PrivateInvoice_DepositCheckNo" = "DepositCheckNo",
    "PrivateInvoice_DepositDate" = "DepositDate",
    "PrivateInvoice_PaidByCheckNo" = "PaidByCheckNo",
    "PrivateInvoice_Refund" = "Refund",
    "PrivateInvoice_RefundCheckNo" = "RefundCheckNo",
    "PrivateInvoice_RefundDate" = "RefundDate",
    "PrivateInvoice_TaxRate" = "TaxRate"
WHERE "Discriminator" = 'AO44Invoice' AND "GovernmentPrivate" = 1;

DELETE FROM "PagePriceGroups" WHERE "PagePriceInvoiceId" IN (SELECT "Id" FROM "Invoices" WHERE "Discriminator" = 'PrivateInvoice');
