<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>@@ProjectName@@ - new order</title></head>
<body style="font-family: Arial, Helvetica, sans-serif; font-size: 14px;">
    <h2><a href="http://@@ServerName@@/">@@ProjectName@@</a></h2>
    <p>A new order #@@OrderID@@ was placed on @@Date@@.</p>
    <table style="border-collapse: collapse;">
        <tr><th style="text-align: left;">Customer</th><td>@@FirstName@@ @@LastName@@</td></tr>
        <tr><th style="text-align: left;">E-mail</th><td>@@Email@@</td></tr>
        <tr><th style="text-align: left;">Mobile</th><td>@@Mobile@@</td></tr>
        <tr><th style="text-align: left;">Address</th><td>@@Address@@</td></tr>
        <tr><th style="text-align: left;">City</th><td>@@City@@</td></tr>
        <tr><th style="text-align: left;">Country</th><td>@@Country@@</td></tr>
        <tr><th style="text-align: left;">VAT number</th><td>@@VatNumber@@</td></tr>
    </table>
    <h3>Order details</h3>
    @@OrderDetails@@
</body>
</html>
